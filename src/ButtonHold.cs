/*
 * Both handlers copy the int bound in the UI event into the player controller's _SteerDirection.
 * Press and release therefore differ only by the value each is wired with.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonHold : EventTrigger
{
   public void OnButtonDown(int value)
    {
        GameManager._instance.getPlayerController._SteerDirection = value;
    }

    public void OnButtonUp(int value)
    {
        GameManager._instance.getPlayerController._SteerDirection = value;
    }
}
