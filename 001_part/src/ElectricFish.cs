/*
 * Kills the player, or an assigned Soplowiec16, after they stay too long in the fish's area.
 * ElectricFishCollider sets start and inTheArea. Update then raises timer while the target is
 * inside and lowers it while outside, feeding the "Activity" animator float and two sound volumes.
 * When timer reaches maxStayTime a shock fires, and the shock flag limits it to one.
 */
using UnityEngine;

public class ElectricFish : MonoBehaviour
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
    public float maxStayTime = 2f;

    bool shock;
    public Soplowiec16 soplowiec;

    public float minVolumeElectricity = 0.1f;
    public float maxVolumeElectricity = 0.8f;
    public float minVolumeVoice = 0.1f;
    public float maxVolumeVoice = 0.8f;
    private void OnEnable()
    {
        // At least two AudioSources are needed: [0] plays electricity right away, and [1] holds a
        // voice clip that only StartVoiceSound plays. The random animation start and pitch keep
        // neighbouring fish from matching.
        anim = GetComponent<Animator>();
        anim.Play("Blend Tree", 0, Random.Range(0f, 1f));

        // Values from ElectricFishParameter on a parent replace the inspector default for
        // maxStayTime.
        parameters = GetComponentInParent<ElectricFishParameter>();
        maxStayTime = parameters.maxStayTime;
        instantKill = parameters.instantKill;

        audioSources = GetComponents<AudioSource>();
        audioSourceElectricity = audioSources[0];
        audioSourceElectricity.volume = minVolumeElectricity;
        audioSourceElectricity.pitch = Random.Range(0.85f, 1.15f);

        audioSourceElectricity.clip = clips[Random.Range(0, clips.Length)];
        audioSourceElectricity.Play();

        audioSourceVoice = audioSources[1];
        audioSourceVoice.volume = minVolumeVoice;
        audioSourceVoice.pitch = Random.Range(0.8f, 1f);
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
    /// <summary>
    /// With maxStayTime 2, timer grows by deltaTime each frame until it reaches at least 2 and may
    /// overshoot by one frame. From then on every frame calls a shock method, and only the first
    /// call acts.
    /// </summary>
    void AddTime()
    {
        if (timer < maxStayTime)
        {
            timer += Time.deltaTime;
        }
        else
        {
            // With no soplowiec assigned, the player is the one shocked.
            if (!soplowiec)
            {
                Shock();
            }
            else
            {
                ShockSoplowiec();
            }
        }
    }
    void RemoveTime()
    {
        // Can end slightly below zero after the last subtraction, after which it stays there.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
    }
    void ChangeVolume()
    {
        // Volume is min plus timer, so with min 0.1 and timer 0.5 it is 0.6. Once a volume reaches
        // its max, it is no longer updated, even when timer falls.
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
        if (!shock)
        {
            shock = true;
            //animacja zabicia gracza
            anim.SetTrigger("Shock");
            PlayerAbilities.Instance.Kill(true);
            audioSourceElectricity.Stop();
            PlayShockSound();

        }
    }
    public void ShockSoplowiec()
    {
        if (!shock)
        {
            shock = true;
            //animacja zabicia gracza
            anim.SetTrigger("Shock");
            soplowiec.KillSoplowiec();
            audioSourceElectricity.Stop();
            PlayShockSound();

        }
    }

    void PlayShockSound()
    {
        // Switches the electricity source to a random shock clip at full set volume, playing once
        // without looping.
        audioSourceElectricity.clip = clipsShock[Random.Range(0, clipsShock.Length)];
        audioSourceElectricity.volume = maxVolumeElectricity;
        audioSourceElectricity.loop = false;
        audioSourceElectricity.Play();
    }
}
