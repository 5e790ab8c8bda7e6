/*
 * Clears MenuFunctionality.escapedOnInputField whenever this UI element becomes selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldActivateOnFocus : MonoBehaviour, ISelectHandler {

    public void OnSelect(BaseEventData eventData)
    {
        MenuFunctionality.escapedOnInputField = false;
    }
}
