/*
 * A chest that unlocks a random skin through ChestDialog when touched and then removes itself; at
 * load it disables itself when GetAvalibleSkins returns null or its id is already recorded as
 * opened.
 */
using DG.Tweening;
using UnityEngine;

public class Chest : MonoBehaviour
{
    [SerializeField]
    private int id;

    [SerializeField]
    private Transform content;

    private ChestDialog chestDialog;

    void Awake()
    {
        if (ISSingleton<GameManager>.Instance.GetAvalibleSkins() == null || GameManager.Data.IsChestWasOpened(id))
        {
            gameObject.SetActive(false);
        }

        chestDialog = ISSingleton<DialogSystem>.Instance.GetDialog<ChestDialog>();
    }

    void Start()
    {
        content.localScale = new Vector3(1, 1.05f, 1);

        DOTween.Sequence().Append(content.DOScale(new Vector3(1.05f, 0.95f, 1f), 0.25f).SetEase(Ease.InOutQuad))
            .Append(content.DOScale(new Vector3(1, 1.05f, 1f), 0.25f).SetEase(Ease.InOutQuad)).SetLoops(-1);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The id is recorded before the dialog opens, so this chest stays hidden on later loads.
        ISSingleton<GameManager>.Instance.OpenChest(id);
        chestDialog.Show();

        Destroy(gameObject);
    }
}
