/*
 * Shows one status line on a GUIText. Each event method sets the text, picks the red or white font
 * material, and marks whether the message expires. TimedMsgOperation must be called repeatedly: it
 * writes the current text to the GUIText and, for timed messages, ticks a shared timer and clears
 * the text once the timer finishes. Untimed prompts stay until another message replaces them or
 * ClearText runs. init must run first, since it creates the timer and loads both materials.
 */
using UnityEngine;

public class InGameMsgs
{
    GUIText ingameMsg;
    /// <summary>
    /// This holds the text to display; the GUIText only catches up on the next TimedMsgOperation
    /// call.
    /// </summary>
    string msgText;
    timer msgTimer;
    /// <summary>
    /// When true, the text clears once msgTimer finishes; when false, the text stays until it is
    /// replaced.
    /// </summary>
    bool isTimedMsg;
    Material white;
    Material red;

	public InGameMsgs(){}

    public void init(GUIText atxt)
    {
        ingameMsg = atxt;
        msgTimer = new timer();
        // One timer, with a length of 3 in whatever units timer uses, is shared by every timed
        // message.
        msgTimer.initTime(3);
        ingameMsg.text = string.Empty;
        white = Resources.Load("Materials/Font/fontMaterial") as Material;
        red = Resources.Load("Materials/Font/fontMaterial_red") as Material;
    }

    public void TimedMsgOperation()
    {
        // Written before the timing check, so untimed prompts and cleared text also reach the
        // screen.
        ingameMsg.text = msgText;   

        if (!isTimedMsg)
            return;

        if (isTimedMsg)
        {
            if (!msgTimer.DoneTImeCounting())
                msgTimer.TickTock();
            else if (msgTimer.DoneTImeCounting())
            {
                // Reset so the next timed message counts from the start. The material is left as
                // it was, and the next message sets its own.
                msgTimer.resetTimer();
                isTimedMsg = false;
                msgText = string.Empty;
            }
        }
    }

    private void changeToWhite()
    {
        ingameMsg.material = white;
    }

    private void changeToRed()
    {
        ingameMsg.material = red;
    }


    public void IncomingMissile()
    {
        msgText = "Enemy Missiles Incoming!!";
        isTimedMsg = true;
        // Resetting here restarts the countdown, so a timed message that replaces an older one
        // still gets the full display time.
        msgTimer.resetTimer();
        changeToRed();
    }

    public void IncomingMech()
    {
        msgText = "Enemy Mechs Incoming!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void NoOffensiveOperation()
    {
        msgText = "Offensive operation in progress!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }


    public void MechComplete()
    {
        msgText = "Mech construction complete.";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void BuildingComplete()
    {
        msgText = "Building construction complete";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void BeginBuilding()
    {
        msgText = "Building construction has begun";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void BeginMech()
    {
        msgText = "Mech construction has begun";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    /// <summary>
    /// Untimed and without a timer reset; any countdown in progress stops mattering, because
    /// TimedMsgOperation returns before ticking.
    /// </summary>
    public void PlaceCommandCenter()
    {
        msgText = "Place Command Center";
        isTimedMsg = false;
        changeToWhite();
    }

    public void SelectLocation()
    {
        msgText = "Select a location to build";
        isTimedMsg = false;
        changeToWhite();
    }

    public void PickTargetLocation()
    {
        msgText = "Select a target location.";
        isTimedMsg = false;
        changeToWhite();
    }


    public void SelectMissileSilo()
    {
        msgText = "Select a missile silo";
        isTimedMsg = false;
        changeToWhite();
    }

    /// <summary>
    /// There is no material change, so this appears in whichever colour the previous message set.
    /// </summary>
    public void BuildingDestroyed()
    {
        msgText = "A building is destroyed";
        isTimedMsg = true;
        msgTimer.resetTimer();
    }

    public void SelectMech()
    {
        msgText = "Select a mech";
        isTimedMsg = false;
        changeToWhite();
    }

    public void SelectMby()
    {
        msgText = "Select a mechbay";
        isTimedMsg = false;
        changeToWhite();
    }

    /// <summary>
    /// Leaves the material unchanged; an empty string shows no colour, and the next message sets
    /// its own.
    /// </summary>
    public void ClearText(){
        msgText = string.Empty;
        isTimedMsg = false;
    }

    public void DuplicatePosition()
    {
        msgText = "This location is already picked";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void ConfirmLoaction()
    {
        msgText = "Tab again to confirm.";
        isTimedMsg = false;
        changeToWhite();
    }

    public void InsufficientMaterial()
    {
        msgText = "Insufficient material!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }
    public void InsufficientEnergy()
    {
        msgText = "Insufficient energy!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void MechAboutToDeploy()
    {
        msgText = "Mechs are about to be deployed!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void UnderAttack()
    {
        msgText = "Defensive operation in progress!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void EnemybldDestroyed()
    {
        msgText = "An enemy building is destroyed";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void FriendCommandCenterDestroyed()
    {
        msgText = "An Command Center is destroyed!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void BuildingOperationSuspended()
    {
        msgText = "Building operation suspended!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToRed();
    }

    public void MissileCamActive()
    {
        msgText = "Tracking Activated!!";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }

    public void EndOfAIMechAtk()
    {
        msgText = "Enemy invasion has ended.";
        isTimedMsg = true;
        msgTimer.resetTimer();
        changeToWhite();
    }
}
