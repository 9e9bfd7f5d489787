using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс, который отвечает за отображением спрайта яхты в просмотре ассортимента яхт
/// </summary>
public class YachtSpriteView : MonoBehaviour
{
    /// <summary>
    /// Ссылка на спрайт яхты в магазине
    /// </summary>
    [SerializeField]
    private SpriteRenderer m_sprite;

    [SerializeField]
    private Text m_lockedText;

    [SerializeField]
    private Animator m_animator;

    private void OnEnable()
    {
        ShopModel.ShowYachtEvent += ShowYachtById;
        ShopModel.ChangeYachtSpriteEvent += ChangeYachtSpriteByIdNew;
    }

    private void OnDisable()
    {
        ShopModel.ShowYachtEvent -= ShowYachtById;
        ShopModel.ChangeYachtSpriteEvent -= ChangeYachtSpriteByIdNew;
    }

    private void Start()
    {
        // При запуске изначально запускаем первую яхту в списке.
        ShowCurrentYacht(0);
    }

    /// <summary>
    /// Отображение стартовой яхты при старте
    /// </summary>
    /// <param name="currentYachtId">Идентификатор яхты</param>
    private void ShowCurrentYacht(int currentYachtId)
    {
        ChangeYacht();
    }

    /// <summary>
    /// Отработка события показа яхты
    /// </summary>
    /// <param name="yacht"></param>
    private void ShowYachtById(Yacht yacht, int currentYachtId, bool needChange)
    {
        // Проверка на необходимость смены яхты.
        if (needChange)
        {
            ChangeYacht();
        }
    }
    /// <summary>
    /// The sprite itself is not set here; the trigger only starts the animation.
    /// </summary>
    private void ChangeYacht()
    {
        m_animator.SetTrigger("ChangeYacht");
    }
    /// <summary>
    /// Смена спрайта
    /// </summary>
    /// <param name="yachtId"> Идентификатор яхты </param>
    private void ChangeYachtSpriteById(int yachtId)
    {
        // В пути к спрайтам яхты заранее посчитанно, что окончание пути будет зависит от id яхты
        // Ищем псрайт по id яхты в папке Resources, который не заблокирован.
        m_sprite.sprite = Resources.Load<Sprite>(StaticManager.YACHT_SPRITE_PATH + yachtId);
    }

    private void ChangeYachtSpriteByIdNew(int yachtId, YachtClass yachtClass)
    {
        // The default yacht id is skipped entirely, leaving the previous sprite and locked text in
        // place.
        if(yachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            bool isLocked = false;
            // Cleared on every change so an unlocked yacht does not keep the hint from a locked
            // one.
            m_lockedText.text = string.Empty;

            // Enum values are compared with the career stage number: a class whose value exceeds
            // the stage reached is locked.
            if (yachtClass > (YachtClass)ProfileController.Instance.CareerNumberOfStage)
            {
                isLocked = true;
                // The stage shown is one-based, so class value 2 reads "Open stage 3"; this text
                // is not localized.
                m_lockedText.text = "Open stage " + ((int)yachtClass + 1);
            }

            m_sprite.sprite = StaticMethods.GetYachtSprite(yachtId, isLocked);
        }
    }
}
