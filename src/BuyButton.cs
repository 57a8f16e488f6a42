/*
 * Hooks the UIButton on the same object so that a click opens the store page through
 * Application.OpenURL.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    private void Awake()
    {
        UIButton button = GetComponent<UIButton>();
        EventDelegate.Add(button.onClick, ClickHandler);
    }

    private void ClickHandler()
    {
        Application.OpenURL("http://www.buy-the-game.example/");
    }
}
