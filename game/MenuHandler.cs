/*
 * Draws a pause menu of buttons while the GamestateHandler's MenuShown flag is set, and turns each
 * click into an action. Item names and functions are parallel arrays matched by index. The first
 * Update replaces any assigned handler with the one on the main camera, and OnGUI reads MenuShown
 * from that handler. Resume clears MenuShown, which lets the GamestateHandler leave Paused; New
 * Game reloads the current level.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
    public enum MenuFunction
    {
        Resume,
        NewGame
    };
    
    Rect MenuPosition;
    
    public float Top = 200;
    public float Left = 280;
    public float Width = 200;
    public float MenuItemHeight = 26;
    public float SpaceBetweenTopBorderAndFirstItem = 26;
    public float SpaceBetweenMenuItems = 5;
    public float LeftAndRightMarginForMenuItems = 5;
    public float SpaceBetweenLastMenuItemAndBottom = 5;
    
    public string[] MenuItemNames;
    public MenuFunction[] MenuItemFunctions;

    public GamestateHandler GamestateHandler;

    void Start()
    {
        // The defaults are filled in only when both arrays are empty, so a menu set up in the
        // inspector is kept as it is.
        if (MenuItemNames.Length != MenuItemFunctions.Length)
        {
            Debug.LogError("Menu Item Names and Menu Item Functions MUST have the same number of items");
        }
        else if (MenuItemNames.Length == 0)
        {
            MenuItemNames = new string[2];
            MenuItemNames[0] = "Resume Game";
            MenuItemNames[1] = "New Game";

            MenuItemFunctions = new MenuFunction[2];
            MenuItemFunctions[0] = MenuFunction.Resume;
            MenuItemFunctions[1] = MenuFunction.NewGame;
        }
    }

    private bool firstTime = true;
    void FirstTime()
    {
        this.GamestateHandler = Camera.main.GetComponent<GamestateHandler>();
    }

    void Update()
    {
        if (firstTime == true)
        {
            FirstTime();
            firstTime = false;
        }
    }

    void OnGUI()
    {
        if (GamestateHandler.MenuShown)
        {
            // The box holds the space above the first item, the items with the spaces between them,
            // and the space below the last one.
            MenuPosition = new Rect(Left, Top, Width,
                SpaceBetweenTopBorderAndFirstItem
                + MenuItemNames.Length * MenuItemHeight
                + (MenuItemNames.Length - 1) * SpaceBetweenMenuItems
                + SpaceBetweenLastMenuItemAndBottom);
            // With the two default items and the default spacing, the box is 26 + 2*26 + 5 + 5 =
            // 88 high.
            GUI.Box(MenuPosition, "");

            for (int i = 0; i < MenuItemNames.Length; i++)
            {
                // Item i starts below the top space plus i item heights and gaps. With the
                // defaults, item 1 sits at 200 + 26 + 1*(26 + 5) = 257 and is 200 - 2*5 = 190
                // wide.
                var itemPosition = new Rect(
                    MenuPosition.x + LeftAndRightMarginForMenuItems,
                    MenuPosition.y + SpaceBetweenTopBorderAndFirstItem + i * (MenuItemHeight + SpaceBetweenMenuItems),
                    MenuPosition.width - 2 * LeftAndRightMarginForMenuItems,
                    MenuItemHeight);
                if (GUI.Button(itemPosition, MenuItemNames[i]))
                {
                    MenuItemActivated(MenuItemFunctions[i]);
                }
            }
        }
    }

    void MenuItemActivated(MenuFunction activatedItem)
    {
        switch (activatedItem)
        {
            case MenuFunction.Resume:
                GamestateHandler.MenuShown = false;
                break;
            case MenuFunction.NewGame:
                GamestateHandler.StartGame();
                break;
        }
    }
}
