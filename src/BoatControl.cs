/*
 * Drives one boat's animations and wave effects: starting the race, a forward push, and reacting
 * when a collider tagged "Wave" enters its trigger. Awake caches four components: the boat's own
 * Animator, its parent's Animator, the Animator on m_waveReaction and the ParticleSystem on that
 * object's first child. The public methods use them, so they must run after Awake. Only a boat
 * marked as the player also fires triggers on the camera Animator.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour
{
    [SerializeField]
    private bool m_isPlayer;
    [SerializeField]
    private GameObject m_waveReaction;
    [SerializeField]
    private Animator m_cameraAnimator;
    private Animator m_animator;
    private Animator m_parentAnimator;
    private Animator m_animatorOfWaveReaction;
    private ParticleSystem m_systemFoam;
    private bool m_isNeedToDisableParentAnimator;

    public bool IsPlayer
    {
        get
        {
            return m_isPlayer;
        }
    }

    public bool IsNeedToDisableParentAnimator
    {
        get
        {
            return m_isNeedToDisableParentAnimator;
        }
        set
        {
            m_isNeedToDisableParentAnimator = value;
        }
    }

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        // Needs a parent transform with an Animator, since every start, push and disable call goes
        // through it.
        m_parentAnimator = transform.parent.GetComponent<Animator>();
        m_animatorOfWaveReaction = m_waveReaction.GetComponent<Animator>();
        m_systemFoam = m_waveReaction.transform.GetChild(0).GetComponent<ParticleSystem>();
    }

    private void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Wave")
        {
            StartOfWaveCollision();
        }
    }

    public void StartOfYacht(TypeOfPushNotification typeStatusOfStart = TypeOfPushNotification.Awesome)
    {
        m_animator.SetTrigger("StartRace");
        m_parentAnimator.SetTrigger("Start");
        // The enum is cast to its integer so the parent Animator can branch on how well the start
        // went.
        m_parentAnimator.SetInteger("StartValue", (int)typeStatusOfStart);
        if (m_isPlayer)
        {
            m_cameraAnimator.SetTrigger("OnStart");
        }
    }

    public void TryDisableParentAnimator()
    {
        // EnemyControl.StartRace sets this flag before starting its boat, so there the parent
        // animation can later be switched off.
        if(m_isNeedToDisableParentAnimator)
        {
            m_parentAnimator.enabled = false;
        }
    }

    public void PumpJetOn()
    {
        m_parentAnimator.SetTrigger("MoveForward");
    }

    public void StartOfWaveCollision()
    {
        // Both branches set the boat's own "OnWave" trigger; the player branch also shakes the
        // camera, and the wave reaction and foam below run for every boat.
        if (m_isPlayer)
        {
            m_animator.SetTrigger("OnWave");
            m_cameraAnimator.SetTrigger("OnWave");
        }
        else
        {
            m_animator.SetTrigger("OnWave");
        }

        m_animatorOfWaveReaction.SetTrigger("OnWave");
        m_systemFoam.Play();
    }
}
