/*
 * Keeps the three skill icons in step with Player's cooldowns. Each IconC method lowers a cooldown
 * by a fixed step per call and hides the icon while it counts down, then shows the icon once the
 * cooldown is zero or below and RewardManager reports the skill as owned. Player calls these
 * methods once per frame, so the countdown is measured in frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillIcon : MonoBehaviour
{
    private static SkillIcon _instance;
    private float attackColding;
    private float defenseColding;
    private float sprintColding;
    private Image ATKIcon;
    private Image DFKIcon;
    private Image SPKIcon;

    public static SkillIcon GetInstance()
    {
        return _instance;
    }
    public float AttackColding { get => attackColding; set => attackColding = value; }
    public float DefenseColding { get => defenseColding; set => defenseColding = value; }
    public float SprintColding { get => sprintColding; set => sprintColding = value; }

    private void Awake()
    {
        _instance = this;
        ATKIcon = GameObject.Find("AttackIcon").GetComponent<Image>();
        DFKIcon = GameObject.Find("DefenseIcon").GetComponent<Image>();
        SPKIcon = GameObject.Find("SprintIcon").GetComponent<Image>();
        ATKIcon.enabled = false;
        DFKIcon.enabled = false;
        SPKIcon.enabled = false;
        attackColding = 0;
        defenseColding = 0;
        sprintColding = 0;

    }

    /// <summary>
    /// The icon is hidden only when ATC is exactly 1, the value Attack sets, so it goes dark on the
    /// first call after firing. At 0.002 per call, a cooldown of 1 takes about 500 frames; the
    /// lowered value is written back through ref and also returned.
    /// </summary>
    public float AttackIconC(ref float ATC)
    {
        if (ATC > 0)
        {
            if (ATC == 1)
            {
                ATKIcon.enabled = false;
            }
            ATC -= 0.002f;
            attackColding = ATC;
        }
        else
        {
            if (RewardManager.GetInstance().CanAttack)
            {
                ATKIcon.enabled = true;
            }
        }
        return ATC;
    }

    public float DefenseIconC(ref float DFC)
    {

        if (DFC > 0)
        {
            if (DFC == 1)
            {
                DFKIcon.enabled = false;
            }
            // At 0.0015 per call, defense needs about 667 frames to recover; sprint, at 0.005,
            // needs about 200.
            DFC -= 0.0015f;
            defenseColding = DFC;
        }
        else
        {
            if (RewardManager.GetInstance().CanDefense)
            {
                DFKIcon.enabled = true;
            }
        }
        return DFC;
    }

    public float SprintIconC(ref float SPC)
    {

        if (SPC > 0)
        {
            if (SPC == 1)
            {
                SPKIcon.enabled = false;
            }
            SPC -= 0.005f;
            sprintColding = SPC;
        }
        else
        {
            if (RewardManager.GetInstance().CanSprint)
            {
                SPKIcon.enabled = true;
            }
        }
        return SPC;
    }

}
