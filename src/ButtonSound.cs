/*
 * Plays UI button sounds: Button.onClick plays a press sound, and an added EventTrigger
 * PointerClick entry plays a disabled-press sound when the button is not interactable. A flag set
 * on each press and cleared after 0.2 seconds, or on enable, mutes the disabled sound meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(EventTrigger))]
public class ButtonSound : MonoBehaviour
{
    private Button button;

    private EventTrigger eventTrigger;

    private bool IsTutorialDialogSoundPlaying = false;

    private void Start()
    {
        AddButtonOnClickListener();
        eventTrigger = GetComponent<EventTrigger>();
        var entry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerClick,
            callback = new EventTrigger.TriggerEvent()
        };

        entry.callback.AddListener(OnClick);
        eventTrigger.triggers.Add(entry);
    }

    private void OnEnable()
    {
        IsTutorialDialogSoundPlaying = false;
    }

    private void OnClick(BaseEventData arg0)
    {
        // Relies on button, which Start assigns; the flag skips this sound within 0.2 seconds of
        // an interactable press.
        if (!button.interactable && !IsTutorialDialogSoundPlaying)
        {
            Singleton<Sounds>.Instance.PlaySound(SoundName.DisabledButtonPressed);
        }
    }

    private void PlayClickSound()
    {
        IsTutorialDialogSoundPlaying = true;
        if (gameObject.name == "Close button")
        {
            Singleton<Sounds>.Instance.PlaySound(SoundName.PopupCloseButton);
        }
        else
        {
            Singleton<Sounds>.Instance.PlaySound(SoundName.MenuButtonPressed);
        }

        // Unity cannot start coroutines on inactive objects; the flag then stays set until
        // OnEnable.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(EnableOnClick(0.2f));
        }
    }

    public void AddButtonOnClickListener()
    {
        button = GetComponent<Button>();
        // Each further call adds another listener, repeating the sound.
        button.onClick.AddListener(PlayClickSound);
    }

    private IEnumerator EnableOnClick(float time)
    {
        yield return new WaitForSeconds(time);
        IsTutorialDialogSoundPlaying = false;
    }
}
