/*
 * Turns a press and release on this UI element into a swipe. Pressing puts the player controller
 * into Charging, sets its charge timer 0.25 s ahead and stores the press position. Releasing
 * switches it to Launched and stores the release position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSwipe : EventTrigger
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        StarController starcontroller = GameManager._instance.getPlayerController;
        starcontroller.GetSetState = StarController.EStarState.Charging;
        starcontroller._ChargeTimer = Time.time + 0.25f;
        starcontroller.OnChargeEnter();

        starcontroller._SwipeStart = eventData.pressPosition;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        StarController starcontroller = GameManager._instance.getPlayerController;
        starcontroller.GetSetState = StarController.EStarState.Launched;
        starcontroller.OnChargeExit();

        starcontroller._SwipeEnd = eventData.position;
    }
}
