/*
 * Swaps a foreground sprite. It enables the Animator once the level has run m_timeToOnAnimator
 * seconds. After each CanSwitch call, it picks one random pooled sprite during the first 0.3
 * seconds of a 7-second window.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestFirstPlanObjectsControl : MonoBehaviour
{
    [SerializeField]
    private float m_timeToOnAnimator;
    private List<Sprite> m_sprites;

    private bool canSwitch;

    public List<Sprite> Sprites
    {
        get
        {
            return m_sprites;
        }
        set
        {
            m_sprites = value;
        }
    }

    private Animator m_animator;
    private SpriteRenderer m_spriteRenderer;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        m_sprites = new List<Sprite>();
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad >= m_timeToOnAnimator)
        {
            if (!m_animator.enabled)
            {
                m_animator.enabled = true;
            }
        }

        if ((Time.timeSinceLevelLoad % 7) <= 0.3f && canSwitch)
        {
            // The integer Random.Range excludes its maximum, so any pooled index can be chosen; an
            // empty pool makes this index throw.
            m_spriteRenderer.sprite = m_sprites.ToArray()[Random.Range(0, m_sprites.Count)];
            // Random.Range(0, 4) yields 0–3, and 0–2 give white, so three picks in four are
            // visible and the rest transparent.
            m_spriteRenderer.color = Random.Range(0, 4) <= 2 ? Color.white : Color.clear;
            // Cleared so one CanSwitch call allows at most one swap.
            canSwitch = false;
        }
    }

    public void CanSwitch()
    {
        canSwitch = true;
    }
}
