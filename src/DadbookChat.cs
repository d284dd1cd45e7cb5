/*
 * Runs a chat panel driven by the static `Fungus.InvokeChat.ChatEvent`, which `SendChat` handles.
 * Lines from "You" are typed into the input field letter by letter, then posted as a bubble. Lines
 * from anyone else appear as a reply bubble after a random delay, and "SLIDE_IN"/"SLIDE_OUT" move
 * the panel. Each path calls the `endAction` it was given when done. `InvokeChat` passes its
 * `Continue` as that action, so the flowchart waits until the chat has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class DadbookChat : MonoBehaviour
{
    public GameObject YourChat;
    public GameObject TheirChat;
    public InputField ChatText;
    public Text DadName;
    public Image DadAvatar;
    public Transform Content;
    /// <summary>
    /// This counter is a field, so `MakeChats` adds at most two bubbles over the component's whole
    /// life, not two per run.
    /// </summary>
    private int chatsMade = 0;

    public AudioClip sentSFX;
    public AudioClip getSFX;
    public AudioClip typeSFX;

    Vector3 onScreenPos;
    Vector3 offScreenPos;

    AudioSource source;
    bool OnScreen = false;

    void Start()
    {
        // These are local positions for the panel. Only x differs, so it slides sideways.
        onScreenPos = new Vector3(-516, 122);
        offScreenPos = new Vector3(-1400, 122);
    }
    void Awake()
    {
        source = GetComponent<AudioSource>();

        // The handler is subscribed in `Awake` and removed in `OnDestroy`. The event is static, so
        // without the removal a destroyed panel would still be called.
        SubscribeToEvents();
    }

    void OnDestroy()
    {
        UnSubscribeFromEvents();
    }


    /// <summary>
    /// Ensure that scripts requiring EventListenerRelay methods are get recalled
    /// </summary>
    private void SubscribeToEvents()
    {
        Fungus.InvokeChat.ChatEvent += SendChat;
    }

    /// <summary>
    /// Remove EventListenerRelay ties when called
    /// </summary>
    private void UnSubscribeFromEvents()
    {
        Fungus.InvokeChat.ChatEvent -= SendChat;
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// `SmoothStep(0, 2, t)` reaches 1 when t is 0.5, and `Lerp` clamps, so the panel arrives at
    /// 0.5 s and then holds. At t = 0.25 it has covered 2·(3·0.0625 − 2·0.015625) = 0.3125 of the
    /// way. `endAction` runs only after the full `time`.
    /// </summary>
    IEnumerator MoveToPosition(Vector3 newPosition, float time, System.Action endAction)
    {

        float elapsedTime = 0;
        Vector3 startingPos = transform.localPosition;

        while (elapsedTime < time)
        {
            transform.localPosition = Vector3.Lerp(startingPos, newPosition, Mathf.SmoothStep(0, 2f, elapsedTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        endAction();
    }

    IEnumerator MoveToPositionFast(Vector3 newPosition, float time)
    {

        float elapsedTime = 0;
        Vector3 startingPos = transform.localPosition;

        while (elapsedTime < time)
        {
            transform.localPosition = Vector3.Lerp(startingPos, newPosition, Mathf.SmoothStep(0, 2f, elapsedTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // The loop can end on a frame just short of 0.5 s, so the panel is snapped to the exact
        // position.
        transform.localPosition = newPosition;
    }

    public void SlideIn(System.Action endAction)
    {
        // `OnScreen` changes as soon as the slide starts, so a second `SlideIn` during the motion
        // just calls `endAction` at once.
        if (!OnScreen)
        {
            OnScreen = true;
            StartCoroutine(MoveToPosition(onScreenPos, 1f, endAction));
        }
        else
        {
            endAction();
        }
    }

    public void SlideInFast()
    {
        if (!OnScreen)
        {
            OnScreen = true;
            StartCoroutine(MoveToPositionFast(onScreenPos, .5f));
        }
    }

    public void SlideOut(System.Action endAction)
    {
        if (OnScreen)
        {
            OnScreen = false;
            StartCoroutine(MoveToPosition(offScreenPos, 1f, endAction));
        }
        else
        {
            endAction();
        }
    }

    /// <summary>
    /// Matches on the exact strings "You", "SLIDE_IN" and "SLIDE_OUT". A typed line slides the
    /// panel in without waiting for the slide to finish.
    /// </summary>
    public void SendChat(string sender, string chatPhrase, System.Action endAction)
    {
        if (sender == "You")
        {
            if (chatPhrase == "SLIDE_IN")
            {
                SlideIn(endAction);
            }
            else if (chatPhrase == "SLIDE_OUT")
            {
                SlideOut(endAction);
            }
            else
            {
                SlideInFast();
                StartCoroutine(TypePhrase(chatPhrase, endAction));
            }
        }
        else
        {
            SlideInFast();
            Debug.Log("SHOULD BE GETTING CHAT");
            StartCoroutine(GetChat(chatPhrase, endAction));

            if (DadName != null)
            {
                // The name is set as soon as the line arrives, before the delayed bubble appears.
                DadName.text = sender;
            }
        }
    }

    void AddChatToContent(GameObject newChat, string chatString)
    {
        Text messageText = newChat.GetComponentInChildren<Text>();
        messageText.text = chatString;
        // Setting `parent` keeps world transform values, so scale and rotation are reset to sit
        // cleanly in the content list.
        newChat.transform.parent = Content;
        newChat.transform.localScale = Vector3.one;
        newChat.transform.localRotation = Quaternion.identity;

        if (Content.childCount == 1) {
        }
        
        // Forces a render and a canvas update so the new bubble's layout is applied at once, not
        // on a later frame.
        Camera.main.Render();
        Canvas.ForceUpdateCanvases();
    }

    IEnumerator TypePhrase(string chatString, System.Action endAction)
    {
        yield return new WaitForSeconds(.5f);

        // The loop runs up to `Length` inclusive, so the last step shows the whole phrase. A
        // 10-character phrase takes 11 steps, each with a sound and a wait of 0.01–0.07 s.
        for (int i = 0; i <= chatString.Length; i++)
        {
            ChatText.text = chatString.Substring(0, i);
            ChatText.MoveTextEnd(false);
            // From the 38th character shown, the field aligns text to the right. Alignment goes
            // back to left after typing ends.
            if (i > 37)
            {
                ChatText.textComponent.alignment = TextAnchor.UpperRight;
            }

            float rest = Random.Range(0.01f, 0.07f);
            source.PlayOneShot(typeSFX);
            yield return new WaitForSeconds(rest);
        }
        yield return new WaitForSeconds(.5f);
        ChatText.textComponent.alignment = TextAnchor.UpperLeft;

        GameObject newChat = Instantiate(YourChat);

        AddChatToContent(newChat, chatString);

        ChatText.text = string.Empty;
        source.PlayOneShot(sentSFX);
        endAction();
    }

    IEnumerator GetChat(string chatString, System.Action endAction)
    {
        Debug.Log("STARTED GET CHAT");
        float rest = Random.Range(.5f, 1.5f);
        yield return new WaitForSeconds(rest);
        GameObject newChat = Instantiate(TheirChat);

        AddChatToContent(newChat, chatString);

        Text messageText = newChat.GetComponentInChildren<Text>();
        source.PlayOneShot(getSFX);
        endAction();
    }
    /// <summary>
    /// Adds reply bubbles without setting their text, 0.5 s apart, until `chatsMade` reaches 2.
    /// </summary>
    IEnumerator MakeChats()
    {
        while (chatsMade < 2)
        {
            chatsMade++;

            GameObject newChat = Instantiate(TheirChat);
            newChat.transform.parent = Content;
            newChat.transform.localScale = Vector3.one;
            newChat.transform.localRotation = Quaternion.identity;

            source.PlayOneShot(getSFX);

            yield return new WaitForSeconds(.5f);
        }
    }
}
