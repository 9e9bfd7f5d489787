/*
 * Stores a new sprite and fires the "Preview" animator trigger. The shown sprite changes only when
 * ChangeSprite is called afterwards.
 */
using UnityEngine;

public class YachtSpriteController : MonoBehaviour
{
    private SpriteRenderer m_sprite;

    private Sprite m_nextSprite;

    void Start()
    {
        m_sprite = GetComponent<SpriteRenderer>();
    }

    public void ChangeSprite()
    {
        m_sprite.sprite = m_nextSprite;
    }

    public void SetNextSprite(Sprite nextSprite)
    {
        m_nextSprite = nextSprite;
        GetComponent<Animator>().SetTrigger("Preview");
    }
}
