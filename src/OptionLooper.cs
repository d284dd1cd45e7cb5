/*
 * Makes a menu's child buttons wrap around. Each time the object is enabled, it links every button
 * to its neighbours, so up/left and down/right navigation loops from last to first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionLooper : MonoBehaviour {

    protected void OnEnable()
    {
        StartCoroutine(setLoop());
    }
    
    IEnumerator setLoop()
    {
        // Waits for the end of the frame so that buttons enabled in the same frame are found.
        yield return new WaitForEndOfFrame();

        Button[] buttons = GetComponentsInChildren<Button>();

        for (int i = 0; i < buttons.Length; i++)
        {
            // With three buttons, button 0 links back to 2 and on to 1, and button 2 links on to
            // 0.
            int prevIndex = i != 0 ? i - 1 : buttons.Length - 1;
            int nextIndex = i != buttons.Length - 1 ? i + 1 : 0;

            Navigation buttonNav = buttons[i].navigation;
            buttonNav.selectOnUp = buttons[prevIndex];
            buttonNav.selectOnLeft = buttons[prevIndex];
            buttonNav.selectOnDown = buttons[nextIndex];
            buttonNav.selectOnRight = buttons[nextIndex];

            buttons[i].navigation = buttonNav;
        }
    }
}
