/*
 * Like ElectricFish, but able to shock more than once. When timer reaches maxStayTime, Shock
 * resets timer to 0, and canShock blocks further charging until CanShock is called from outside.
 * With instantKill the shock kills the player; otherwise it starts the player's "Hurt" coroutine.
 */
using UnityEngine;

public class ElectricFishSmall : MonoBehaviour
{
    [HideInInspector]
    public bool instantKill;
    float timer;
    [HideInInspector]
    public bool inTheArea;
    [HideInInspector]
    public bool start;
    Animator anim;

    ElectricFishParameter parameters;

    //Audio
    AudioSource[] audioSources;
    AudioSource audioSourceElectricity;
    AudioSource audioSourceVoice;
    public AudioClip[] clips;
    public AudioClip[] clipsShock;
    public AudioClip[] clipsVoice;
    [HideInInspector]
    public float maxStayTime = 1.3f;

    public float minVolumeElectricity = 0.1f;
    public float maxVolumeElectricity = 0.8f;
    public float minVolumeVoice = 0.1f;
    public float maxVolumeVoice = 0.8f;
    /// <summary>
    /// Gates AddTime only; Shock itself does not check it.
    /// </summary>
    bool canShock = true;
    // Start is called before the first frame update
    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("Blend Tree", 0, Random.Range(0f, 1f));

        parameters = GetComponentInParent<ElectricFishParameter>();
        maxStayTime = parameters.maxStayTime;
        instantKill = parameters.instantKill;


        audioSources = GetComponents<AudioSource>();
        audioSourceElectricity = audioSources[0];
        audioSourceVoice = audioSources[1];

        audioSourceElectricity.volume = minVolumeElectricity;
        audioSourceVoice.volume = minVolumeVoice;

        audioSourceElectricity.pitch = Random.Range(0.85f, 1.15f);
        audioSourceVoice.pitch = Random.Range(0.8f, 1f);

        audioSourceElectricity.clip = clips[Random.Range(0, clips.Length)];
        audioSourceVoice.clip = clipsVoice[Random.Range(0, clipsVoice.Length)];

    }
    // Update is called once per frame
    void Update()
    {
        if (start)
        {

            if (inTheArea)
            {
                AddTime();
            }
            else
            {
                RemoveTime();
            }
            anim.SetFloat("Activity", timer);
            ChangeVolume();
        }
    }
    void AddTime()
    {
        // With maxStayTime 1.3, timer climbs to at least 1.3, then canShock turns false and Shock
        // sets timer to 0. Until CanShock runs, timer stays at 0 while the player remains inside.
        if (canShock)
        {
            if (timer < maxStayTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                canShock = false;
                Shock();

            }
        }
    }
    void RemoveTime()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
    }
    void ChangeVolume()
    {
        if (audioSourceElectricity.volume < maxVolumeElectricity)
        {
            audioSourceElectricity.volume = minVolumeElectricity + timer;
        }
        if (audioSourceVoice.volume < maxVolumeVoice)
        {
            audioSourceVoice.volume = minVolumeVoice + timer;
        }
    }
    public void StartVoiceSound()
    {
        audioSourceVoice.Play();
    }
    public void Shock()
    {
        anim.SetBool("smallFish", true);
        // The reset makes Activity and the volumes fall back toward their minimum on the next
        // frame.
        timer = 0;
        //animacja zabicia gracza
        anim.SetTrigger("Shock");
        audioSourceElectricity.Stop();
        PlayShockSound();
        if (instantKill)
        {
            PlayerAbilities.Instance.Kill(true);

        }
        else
        {
            // Started by name on PlayerAbilities, so the coroutine runs on that object rather than
            // on the fish.
            PlayerAbilities.Instance.StartCoroutine("Hurt");
        }
    }

    public void CanShock()
    {
        canShock = true;
    }
    void PlayShockSound()
    {
        audioSourceElectricity.clip = clipsShock[Random.Range(0, clipsShock.Length)];
        audioSourceElectricity.volume = maxVolumeElectricity;
        audioSourceElectricity.loop = false;
        audioSourceElectricity.Play();
    }
}
