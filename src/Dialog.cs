/*
 * Runs a queued dialog sequence: it types each spoken line out character by character with a voice
 * sound and avatar, and runs script commands between lines. Init stores the queue and the
 * completion callback, and Handle starts the loop. CommandAnalysis takes the front entry and
 * routes it either to NextCommand, which hides the box until the command finishes and then calls
 * CommandAnalysis again, or to NextText, which sets the line that AutoText types out in
 * FixedUpdate. A Z press caught in Update advances the dialog in FixedUpdate, and an empty queue
 * ends it with AllComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : Window {


    public Image avatar;

    public GameObject arrow;

    /// <summary>
    /// Minimum number of seconds between two typed characters.
    /// </summary>
    public float speed = 0.02f;

    public GameObject bg;
    public Text nameText;
    public Text dialogText;

    /// <summary>
    /// Avatar cache keyed by role and type joined together; failed loads are not stored.
    /// </summary>
    private Dictionary<string, Sprite> avatarSprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// Voice clip cache keyed by role; a failed load is stored as null, so Resources is not
    /// searched again for that role.
    /// </summary>
    Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Entries are removed from the front as they are consumed, so the list passed to Init is
    /// emptied in place.
    /// </summary>
    private List<DialogData> dialogDatas;
    private Action callback;
    private int wordIndex;
    private bool isCompleted;
    /// <summary>
    /// Set in Update, where GetKeyDown is reliable, and cleared in FixedUpdate so each press is
    /// acted on once.
    /// </summary>
    private bool isPressed;
    /// <summary>
    /// While true, Update ignores input and FixedUpdate neither types nor advances.
    /// </summary>
    private bool isCommand;

    /// <summary>
    /// Time.time at which AutoText may type the next character.
    /// </summary>
    private float time;
    private DialogData currentDialogData;

    private string[] dialogCommands;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Init must run before Handle, because CommandAnalysis needs dialogDatas and dialogCommands.
    /// </summary>
    public void Init(List<DialogData> dialogDatas, Action callback)
    {
        GameManager.DisableMainMenu();
        GameManager.DisablePlayer();
        this.dialogDatas = dialogDatas;
        this.callback = callback;
        dialogText.text = "";
        nameText.text = "";
        // The arrow bobs from the start but stays hidden until a line is shown whole.
        SetArrowAnimate();
        arrow.SetActive(false);
        dialogCommands = WindowManager.GetDialogCommands();
        GameManager.EventStart();
    }

    /// <summary>
    /// Lines with an empty speaker play no sound; the sound fires once per typed character.
    /// </summary>
    void PlaySE()
    {
        string role = currentDialogData.GetName();
        if(role == "")
        {
            return;
        }
        AudioClip clip = GetAudioClip(role);
        if (clip != null)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    AudioClip GetAudioClip(string role)
    {
        //先看字典里边有没有
        if (!clips.ContainsKey(role))
        {
            string clipPath = "Audio/SE/Dialog/" + role;
            clips[role] = Resources.Load<AudioClip>(clipPath);
            //字典里边没有，就找Resources看看有没有文件，load加载
            if (clips[role] == null)
            {
                Debug.Log("找不到音效文件：" + clipPath);
            }
        }
        return clips[role];
    }

    private void HideDialog()
    {
        bg.SetActive(false);
    }
    private void ShowDialog()
    {
        bg.SetActive(true);
    }

    /// <summary>
    /// A first token found in dialogCommands marks a script command; any other token is treated as
    /// a speaker name.
    /// </summary>
    private void CommandAnalysis()
    {
        GameManager.EventStart();
        if (dialogDatas.Count == 0)
        {
            AllComplete();
            return;
        }
        Debug.Log("当前对话 指令："+dialogDatas[0].command);
        string[] lines = dialogDatas[0].GetCommand();
        Debug.Log(lines[0]);

        if (Array.IndexOf(dialogCommands, lines[0]) != -1)
        {
            NextCommand(lines);
        }else{
            NextText();
        }
    }

    private void NextCommand(string[] lines)
    {

        isCommand = true;
        currentDialogData = null;
        HideDialog();
        // The command entry is removed before dispatch, so the next CommandAnalysis sees the entry
        // after it.
        NextCommandReset();

        switch (lines[0])
        {
            case "img-show":ImgShow(lines);break;
            case "img-hide":ImgHide(lines);break;
            
            case "wait":Wait(lines);break;


            case "fade-in":FadeIn(lines);break;
            
            case "fade-out":FadeOut(lines);break;
            
        }
    }
    
    /// <summary>
    /// Runs at once and recurses into CommandAnalysis, so a chain of such commands is handled
    /// within a single call.
    /// </summary>
    private void ImgShow(string[] lines)
    {
        WindowManager.ShowImage(lines[1]);
        isCommand = false;
        ShowDialog();
        CommandAnalysis();
    }

    private void ImgHide(string[] lines)
    {
        WindowManager.HideImage();
        isCommand = false;
        ShowDialog();
        CommandAnalysis();
    }

    /// <summary>
    /// lines[1] is parsed as the delay handed to WaitEvent; the continuation clears isCommand and
    /// resumes the sequence.
    /// </summary>
    private void Wait(string[] lines)
    {
        Debug.Log(float.Parse(lines[1]));
        WaitEvent(() =>
        {
            isCommand = false;
            ShowDialog();
            CommandAnalysis();
        }, float.Parse(lines[1]));
    }

    /// <summary>
    /// lines[1] is passed through to MapManager, and lines[2] and lines[3] are parsed as floats;
    /// the callback resumes the dialog when the fade ends.
    /// </summary>
    private void FadeIn(string[] lines)
    {
        MapManager.FadeIn(lines[1],float.Parse(lines[2]),float.Parse(lines[3]), ()=>
            {
                isCommand = false;
                ShowDialog();
                CommandAnalysis();
            }
        );
    }
    
    private void FadeOut(string[] lines)
    {
        MapManager.FadeOut(lines[1],float.Parse(lines[2]),float.Parse(lines[3]), ()=>
            {
                isCommand = false;
                ShowDialog();
                CommandAnalysis();
            }
        );
    }

    /// <summary>
    /// Loops the arrow up 0.05 units and back every 0.2 seconds.
    /// </summary>
    private void SetArrowAnimate()
    {
        iTween.MoveBy(arrow, iTween.Hash(
            "y", 0.05f,
            "easeType", iTween.EaseType.linear,
            "loopType", iTween.LoopType.pingPong,
            "time", 0.2f
        ));
    }

    /// <summary>
    /// An empty type means no avatar and returns null without touching Resources.
    /// </summary>
    private Sprite GetAvatar(string role,string type)
    {
        if (type == "")
        {
            return null;
        }
        string key = role + type;

        if (avatarSprites.ContainsKey(key))
        {
            return avatarSprites[key];
        }
        else
        {
            string path = "Sprites/Avatar/"+role+"/"+type;

            Sprite spt = Resources.Load<Sprite>(path);
            // Nothing is cached on failure, so the load is tried again the next time this key is
            // asked for.
            if (spt == null)
            {
                Debug.Log("找不到头像文件："+path);
                return null;
            }

            avatarSprites.Add(key,spt);
            Debug.Log(path);
            return spt;
        }
    }

    public void Handle()
    {
        CommandAnalysis();
    }

    void NextCommandReset()
    {
        wordIndex = 0;
        isCompleted = false;
        currentDialogData = null;
        dialogDatas.RemoveAt(0);
    }

    void NextText()
    {
        arrow.SetActive(false);
        // Text entries read the first token as the speaker and the optional second token as the
        // avatar type.
        string[] lines = dialogDatas[0].GetCommand();
        if (lines.Length == 1)
        {
            CreateAvatarChangeAnimate(lines[0],"");
        }else{
            CreateAvatarChangeAnimate(lines[0],lines[1]);
        }
        wordIndex = 0;
        isCompleted = false;
        currentDialogData = dialogDatas[0];
        currentDialogData.SetName(lines[0]);
        dialogDatas.RemoveAt(0);
        if(lines[0] == "")
        {
            nameText.gameObject.SetActive(false);
        }else{
            nameText.gameObject.SetActive(true);
        }
        // The speaker name is looked up in the locale "role" table, so the shown name can differ
        // from the raw token.
        nameText.text = LocaleManager.GetLocaleText("role",lines[0]);
        dialogText.text = "";
    }
    private void CreateAvatarChangeAnimate(string role,string type)
    {
        Sprite nextAvatar = GetAvatar(role,type);
        avatar.sprite = nextAvatar;
        if(nextAvatar != null)
        {
            avatar.gameObject.SetActive(true);
            // The avatar is scaled to a fixed height of 523 with its aspect kept, e.g. a 400x1046
            // sprite gives scale 0.5 and width 200.
            float originalHeight = 523f;
            float scale = originalHeight / nextAvatar.rect.size.y;
            float width = nextAvatar.rect.size.x * scale;
            avatar.rectTransform.sizeDelta = new Vector2(width, originalHeight);
        }else{
            avatar.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// The callback runs before the window destroys itself.
    /// </summary>
    void AllComplete()
    {
        isCompleted = true;
        GameManager.EventEnd();
        if(callback != null)
        {
            callback.Invoke();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Fills in the whole line, and the isCompleted flag stops AutoText from adding more
    /// characters.
    /// </summary>
    void ShowAllText()
    {
        isCompleted = true;
        wordIndex = currentDialogData.text.Length -1;
        dialogText.text = currentDialogData.text;
        arrow.SetActive(true);
    }

    void AutoText()
    {
        if (isCompleted||currentDialogData==null)
        {
            return;
        }
        //打字机效果
        if (Time.time >= time)
        {
            time = Time.time + speed;
            // Adds at most one character per FixedUpdate, so the typing rate is limited by both
            // speed and the physics step.
            if (wordIndex < currentDialogData.text.Length) dialogText.text += currentDialogData.text[wordIndex];
            wordIndex++;
            PlaySE();
            //打完了
            if (wordIndex >= currentDialogData.text.Length)
            {
                isCompleted = true;
                arrow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The Q skip removes any shown image and fade overlay, so ending early does not leave them on
    /// screen.
    /// </summary>
    private void DebugModel(){
         WindowManager.HideImage();
        if (MapManager.fadeEffect != null)
        {
            Destroy(MapManager.fadeEffect.gameObject);
            MapManager.fadeEffect = null;
        }
        AllComplete();

    }

    void Update()
    {
        if(!isEnabled||isCommand)
        {
            return;
        }

        //调试模式
        if (Input.GetKeyDown(KeyCode.Q))
        {
            DebugModel();
            return;
        }

        if (!isPressed && Input.GetKeyDown(KeyCode.Z))
        {
            isPressed = true;
        }
    }
    void FixedUpdate()
    {
        if (isCommand==true)
        {
            return;
        }
        AutoText();

        if (isPressed)
        {
            isPressed = false;
            // The first press during typing shows the full line, and a press after that advances
            // to the next entry.
            if (isCompleted)
            {
                CommandAnalysis();
            }
            else
            {
                ShowAllText();
            }
        }
    }

}
