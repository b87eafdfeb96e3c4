/*
 * Dialog that pauses time and sound effects while shown, unlocks and saves a random available
 * skin, and shows its name and preview; OnResumeClicked restores both.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestDialog : Dialog
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private RectTransform container;

    [SerializeField]
    private Text titleText;

    private GameObject currentCanvas;

    void OnEnable()
    {
        Time.timeScale = 0;
        SoundManager.Instance.PauseAll(AudioType.Sound);
        OpenSkin();
    }

    public void OnResumeClicked()
    {
        Time.timeScale = 1;

        Hide();
        SoundManager.Instance.ResumeAll(AudioType.Sound);
    }

    public void OpenSkin()
    {
        SkinViewData[] skins = ISSingleton<GameManager>.Instance.GetAvalibleSkins();
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1.
        SkinViewData skin = skins[Random.Range(0, skins.Length)];

        ISSingleton<GameManager>.Instance.OpenSkin(skin.id);
        ISSingleton<GameManager>.Instance.Save();

        titleText.text = skin.name;

        if (currentCanvas != null)
        {
            Destroy(currentCanvas);
        }

        // worldPositionStays false plus a zero local position centres the preview inside
        // container.
        currentCanvas = Instantiate(skin.preview, container, false);
        currentCanvas.transform.localPosition = Vector3.zero;

        StartCoroutine(AnimationExtensions.Play(animation, "ChestDialog Open", false, null));
    }
}
