using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A press starts charging and records where it began; the release launches and records where it
/// ended. The charge timer is set a quarter second ahead of the press.
/// </summary>
public class ButtonSwipe : EventTrigger
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        StarController _starcontroller = GameManager._instance.getPlayerController;
        _starcontroller.GetSetState = StarController.EStarState.Charging;
        _starcontroller._ChargeTimer = Time.time + 0.25f;
        _starcontroller.OnChargeEnter();

        // pressPosition is the point where the touch first went down, and position is the point
        // where it was let go, so the two give the swipe.
        _starcontroller._SwipeStart = eventData.pressPosition;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        StarController _starcontroller = GameManager._instance.getPlayerController;
        _starcontroller.GetSetState = StarController.EStarState.Launched;
        _starcontroller.OnChargeExit();

        _starcontroller._SwipeEnd = eventData.position;
    }
}
