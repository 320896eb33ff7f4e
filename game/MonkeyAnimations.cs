/*
 * Drives the player character's animations and what its hands hold. Start finds the first
 * BoxWalker and GamestateHandler in the scene, records the TV's children and moves them under the
 * right hand. Update crossfades between walk and idle following the walker's IsMoving until the
 * state becomes PlayerSpotted. From then on it moves those children to the left hand and plays a
 * single facepalm crossfade.
 */
using System;
using UnityEngine;

public class MonkeyAnimations : MonoBehaviour
{
    BoxWalker walkScript;
    GamestateHandler stateHandler;

    /// <summary>
    ///  linke Hand
    /// </summary>
    public Transform leftHand;

    /// <summary>
    /// rechte hand
    /// </summary>
    public Transform rightHand;

    /// <summary>
    /// The TV
    /// </summary>
    public Transform theTV;

    /// <summary>
    /// Children of the TV which shall be attached to someone as well
    /// </summary>
    Transform[] tvChildren;

    bool isDead;
    bool isPlayingFacepalm;

    void Start()
    {
        var components = UnityEngine.Object.FindSceneObjectsOfType(typeof(BoxWalker));
        if (components.Length > 0) walkScript = (BoxWalker)components[0];

        components = UnityEngine.Object.FindSceneObjectsOfType(typeof(GamestateHandler));
        if (components.Length > 0) stateHandler = (GamestateHandler)components[0];

        // The children are recorded before any detaching, because RelocateTV reparents them from
        // this array both now and again when the player is spotted.
        this.tvChildren = new Transform[theTV.childCount];
        for (int i = 0; i < theTV.childCount; i++)
        {
            this.tvChildren[i] = theTV.GetChild(i);
        }

        this.RelocateTV(theTV, rightHand);
        animation.Play("walk");
    }

    private void RelocateTV(Transform oldParent, Transform newParent)
    {
        oldParent.DetachChildren();
        for (int i = 0; i < this.tvChildren.Length; i++)
        {
            this.tvChildren[i].parent = newParent;
        }
    }


    void Update()
    {
        if (!isDead && stateHandler.Gamestate() == GamestateHandler.GamestateEnum.PlayerSpotted)
        {
            // isDead latches, so the relocation happens once even though the state stays
            // PlayerSpotted.
            isDead = true;
            RelocateTV(rightHand, leftHand);
        }

        if (isDead)
        {
            if (!isPlayingFacepalm)
            {
                animation.CrossFade("facepalm");
                isPlayingFacepalm = true;
            }
        }
        else if (walkScript.IsMoving)
        {
            animation.CrossFade("walk");
        }
        else
        {
            animation.CrossFade("idle");
        }
    }
}
