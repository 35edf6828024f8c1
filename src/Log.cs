/*
 * Singleton debug panel that stays locked until the code field holds unlockKey, and once unlocked
 * shows buttons and a running time readout. Open shows the container and focuses the field. While
 * the panel is open, Update unlocks it as soon as the typed text parses to the key. UnlockAttempt
 * can also be called directly, and a wrong entry plays an error sound and clears the field. Close
 * and OnInitialize reset both flags. In debug builds and in the editor, Open fills in the key and
 * unlocks immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Log : SingletonBehaviour<Log> {

    [Header("Settings")]
    public int unlockKey;

    [Header("References")]
    public Text stateInfo;
    public GameObject container;
    public GameObject unlocker;
    public GameObject buttons;
    public InputField codeField;
    public AudioClip errorClip;
    public AudioClip unlockClip;

    [Header("Dynamic")]
    public bool unlocked;
    public bool opened;


    public void Close(){
        codeField.text = string.Empty;
        unlocked = false;
        opened = false;
        HandleState();
    }

    public void Open(){
        codeField.text = string.Empty;
        opened = true;

        HandleState();

        EventSystem.current.SetSelectedGameObject(codeField.gameObject, null);
        codeField.OnPointerClick(new PointerEventData(EventSystem.current));

        if(Debug.isDebugBuild || Application.isEditor) {
            codeField.text = unlockKey.ToString();
            UnlockAttempt();
        }
    }

    /// <summary>
    /// The container follows opened, while unlocker and buttons always show opposite states based
    /// on unlocked.
    /// </summary>
    void HandleState(){
        container.SetActive(opened);
        unlocker.SetActive(!unlocked);
        buttons.SetActive(unlocked);
    }

    bool IsCodeFieldValid(){
        int code;
        // The text is parsed rather than compared, so "007" or "+7" match a key of 7.
        return codeField.text != null && codeField.text.Length > 0 && int.TryParse(codeField.text, out code) && code == unlockKey;
    }

    public void UnlockAttempt(){

        // When already unlocked this returns before touching the field, so no error sound plays.
        if(unlocked)
            return;
               
        int code;
        if(codeField.text != null && codeField.text.Length > 0 && int.TryParse(codeField.text, out code) && code == unlockKey){
            unlocked = true;
            HandleState();
            SFXManager.Play(unlockClip);
            codeField.text = string.Empty;
        } else {
            SFXManager.Play(errorClip);
            codeField.text = string.Empty;
        }
    }

    void Update() {
        if (opened && unlocked) {
            stateInfo.text = "Time: " + Time.time;
        }
        else if (opened && IsCodeFieldValid()) {
            UnlockAttempt();
        }
    }

    protected override void OnInitialize () {
        codeField.text = string.Empty;
        unlocked = false;
        opened = false;
        HandleState();
    }

    protected override void OnEnabling () {
    }

    protected override void OnDestroying () {
    }
}
