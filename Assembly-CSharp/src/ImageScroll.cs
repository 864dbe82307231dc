/*
 * Scrolls a RawImage's texture by shifting its uvRect offset every frame while the game is
 * running, giving an endlessly moving background; EffectType picks the axis and the sign of the
 * motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageScroll : MonoBehaviour
{
    RawImage bgImages;
    float value;
    public enum EffectType
    {
        up, down, right, left, up_Movement, down_Movement
    }
    public EffectType effectType;
    public float scrollSpeed = 1f;
    float scrollSpd;
    float _timer;
    float DURATION;
    void Awake()
    {
        // Needs a RawImage on the same GameObject.
        bgImages = GetComponent<RawImage>();
        // up, right and up_Movement negate scrollSpeed; the others use its absolute value, so
        // scrollSpeed 1 gives -1 for up and +1 for down.
        if (effectType == EffectType.up || effectType == EffectType.right || effectType == EffectType.up_Movement) scrollSpd = -1f * (1 * scrollSpeed); else scrollSpd = scrollSpeed < 0 ? (scrollSpeed * -1f) : scrollSpeed;
        // With speed 1, the offset moves 1/60 ≈ 0.0167 UV units per second.
        speedDivider = 60f;
    }
    void OnRestartGame()
    {
        print("REsume");
    }
    // Use this for initialization
    void Start()
    {
        DURATION = 25;
    }
    float variationvalue2;
    // Update is called once per frame
    void Update()
    {
        // Nothing moves until GamePlayUIManager.isGameStart is true.
        if (GamePlayUIManager.isGameStart)
        {
            _timer += Time.deltaTime;
            // After 25 seconds the timer and working values go back to zero, but the offsets are
            // re-read from uvRect below.
            if (_timer > DURATION)
            {
                _timer = 0;
                value = 0;
                variationvalue2 = 0;
            }
            if (effectType == EffectType.up || effectType == EffectType.down)
            {
                value = bgImages.uvRect.y + (Time.deltaTime * (scrollSpd / speedDivider));
                bgImages.uvRect = new Rect(bgImages.uvRect.x, value, bgImages.uvRect.width, bgImages.uvRect.height);
            }
            else if (effectType == EffectType.right || effectType == EffectType.left)
            {
                value = bgImages.uvRect.x + (Time.deltaTime * (scrollSpd / speedDivider));
                bgImages.uvRect = new Rect(value, bgImages.uvRect.y, bgImages.uvRect.width, bgImages.uvRect.height);
            }
            else if (effectType == EffectType.up_Movement)
            {
                // The two diagonal modes step x and y by the same amount.
                variationvalue2 = bgImages.uvRect.x + (Time.deltaTime * (scrollSpd / speedDivider));
                value = bgImages.uvRect.y + (Time.deltaTime * (scrollSpd / speedDivider));
                bgImages.uvRect = new Rect(variationvalue2, value, bgImages.uvRect.width, bgImages.uvRect.height);
            }
            else if (effectType == EffectType.down_Movement)
            {
                variationvalue2 = bgImages.uvRect.x + (Time.deltaTime * (scrollSpd / speedDivider));
                value = bgImages.uvRect.y + (Time.deltaTime * (scrollSpd / speedDivider));
                bgImages.uvRect = new Rect(variationvalue2, value, bgImages.uvRect.width, bgImages.uvRect.height);
            }
        }
    }
    float speedDivider;
}
