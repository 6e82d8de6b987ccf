/*
 * Shows a loading panel whose bar is drawn through a material property and eased toward the latest
 * reported progress, with localized status text and a random tip. Initialize sets up the bar,
 * title and first tip once and then activates the panel. SetNewPercentLoaded sets a new target,
 * which Update approaches over loadingBarUpdateSpeed seconds. FadeOut plays the fade animation,
 * and Update deactivates the object once fadeTime has passed; a mouse click swaps the tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelController : MonoBehaviour
{
    // Variables

    public float loadingBarUpdateSpeed = 1.0f;
    public float fadeTime = 2.0f;

    public LanguageController languageController;
    public SpriteRenderer loadingBar;
    public Text loadingText;
    public Text loadingInformationText;
    public Text tipText;
    public Text percentText;

    public Animator panelAnimator;

    public Image tipImage;
    public Sprite[] tipImageSprites;
    /// <summary>
    /// Parallel to tipImageSprites: entry i is the text key for sprite i, so both arrays need the
    /// same order and at least the same length.
    /// </summary>
    public string[] tipImageTextCodes;

    private bool _isInitialized = false;

    private Material _loadingBarMaterial;

    private float _newPercentLoaded;
    private float _lastPercentLoaded;
    private float _currentPercentLoaded;

    private float _timeOfNewPercentLoaded;
    private float _fadeTimeStart;

    private bool _setToFade = false;

    private int _tipCount;
    private int _lastRandomTipNumber;

    // Functions
    void Start()
    {
        panelAnimator.Stop();
    }

    public void Initialize()
    {
        if (!_isInitialized)
        {
            // Initialize variables
            panelAnimator.Stop();
            _currentPercentLoaded = 0.4f; // The threshold value before the Loading Bar is removed/lowered

            // Set Material Value
            _newPercentLoaded = _currentPercentLoaded;
            _lastPercentLoaded = _currentPercentLoaded;
            // _PercentLoaded is a property of the bar's shader. Reading material gives this
            // renderer its own material instance, so other renderers are unaffected.
            _loadingBarMaterial = loadingBar.material;
            _loadingBarMaterial.SetFloat("_PercentLoaded", _currentPercentLoaded);

            // Set Language Value
            languageController.GetText("loadingBarTitle", loadingText);

            // Set up Tip Image
            _tipCount = tipImageSprites.Length;
            _lastRandomTipNumber = -1;
            SetRandomTip();

            // Built, activate toggle
            _isInitialized = true;
            gameObject.SetActive(true);
        }
    }

    public void SetNewPercentLoaded(float percentLoaded, string textCode)
    {
        // The bar eases from where it currently is, not from the previous target, so a new report
        // mid-animation continues without a jump.
        _lastPercentLoaded = _currentPercentLoaded;
        _newPercentLoaded = percentLoaded;
        _timeOfNewPercentLoaded = Time.time;

        // Change text
        languageController.GetText(textCode, loadingInformationText);
    }

    void Update()
    {
        if (_newPercentLoaded >= _currentPercentLoaded)
        {
            // There is a change in the LoadingBar;
            
            _currentPercentLoaded = Mathf.Lerp(_lastPercentLoaded, _newPercentLoaded, (Time.time - _timeOfNewPercentLoaded) / loadingBarUpdateSpeed);
            _loadingBarMaterial.SetFloat("_PercentLoaded", _currentPercentLoaded);

            if (_currentPercentLoaded >= _newPercentLoaded)
            {
                _lastPercentLoaded = _newPercentLoaded;
            }

            percentText.text = (int)(_currentPercentLoaded * 100f) + "%";
        }

        // Fade off if time has passed, and the fade bool is active
        if (_setToFade && Time.time - _fadeTimeStart >= fadeTime)
        {
            gameObject.SetActive(false);
        }

        if (Input.GetMouseButtonDown(0))
        {
            SetRandomTip();
        }
    }

    public void FadeOut()
    {
        panelAnimator.Play("PanelFadeOut");
        _fadeTimeStart = Time.time;
        _setToFade = true;
    }

    void SetRandomTip()
    {
        int randomNumber;
        do
        {
            randomNumber = Random.Range(0, _tipCount);
        } while (randomNumber == _lastRandomTipNumber && _tipCount > 1);
        _lastRandomTipNumber = randomNumber;

        tipImage.sprite = tipImageSprites[randomNumber];
        languageController.GetText(tipImageTextCodes[randomNumber], tipText);
    }
}
