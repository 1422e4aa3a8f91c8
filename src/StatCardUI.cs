/*
 * Fills the stat card from the player's stat list at Start and each time it is enabled, computes
 * an overall score, and hides the boss image outside the Player scene. InsertData instead copies
 * text from another set of labels.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatCardUI : MonoBehaviour
{
    public TextMeshProUGUI powerText;
    public TextMeshProUGUI staminaText;
    public TextMeshProUGUI healthText;
    public TextMeshProUGUI recoveryText;
    public TextMeshProUGUI agilityText;
    public TextMeshProUGUI pName;
    public TextMeshProUGUI averageStatScore;

    public GameObject staticAvatar;
    public Image bossImage;

    public List<Stat> playerStats = new List<Stat>();
    public TextMeshProUGUI grabName;
    public TextMeshProUGUI grabPower;
    public TextMeshProUGUI grabStamina;
    public TextMeshProUGUI grabHealth;
    public TextMeshProUGUI grabRecover;
    public TextMeshProUGUI grabAgility;
    public TextMeshProUGUI grabOverall;

    public StringVar playerName;

    private float average;

    private Scene m_Scene;

    void Start()
    {
        m_Scene = SceneManager.GetActiveScene();
        if (m_Scene.name != "Player")
        {
            bossImage.enabled = false;
            staticAvatar.SetActive(true);
        }

        // The order of playerStats is fixed (power, stamina, health, recovery, agility), so the
        // list needs at least five entries.
        powerText.text = playerStats[0].CurrentValue.ToString();
        staminaText.text = playerStats[1].CurrentValue.ToString();
        healthText.text = playerStats[2].CurrentValue.ToString();
        recoveryText.text = playerStats[3].CurrentValue.ToString();
        agilityText.text = playerStats[4].CurrentValue.ToString();
        foreach (var item in playerStats)
        {
            average += item.CurrentValue;
        }
        // Sums all entries but always divides by five and rounds up. For example, 10, 12, 14, 16
        // and 17 sum to 69, and 69 / 5 = 13.8 shows as 14.
        averageStatScore.text = Mathf.CeilToInt(average / 5).ToString();
        pName.text = playerName.Value;
        // Cleared after use because it is a field and the next OnEnable adds onto it.
        average = 0;

    }

    private void OnEnable()
    {
        m_Scene = SceneManager.GetActiveScene();
        if (m_Scene.name != "Player")
        {
            bossImage.enabled = false;
            staticAvatar.SetActive(true);
        }

        powerText.text = playerStats[0].CurrentValue.ToString();
        staminaText.text = playerStats[1].CurrentValue.ToString();
        healthText.text = playerStats[2].CurrentValue.ToString();
        recoveryText.text = playerStats[3].CurrentValue.ToString();
        agilityText.text = playerStats[4].CurrentValue.ToString();
        foreach (var item in playerStats)
        {
            average += item.CurrentValue;
        }
        averageStatScore.text = Mathf.CeilToInt(average / 5).ToString();
        pName.text = playerName.Value;
        average = 0;
    }

    /// <summary>
    /// Leaves averageStatScore unchanged; only the name and the five stats are copied.
    /// </summary>
    public void InsertData()
    {
        pName.text = grabName.text;
        powerText.text = grabPower.text;
        staminaText.text = grabStamina.text;
        healthText.text = grabHealth.text;
        recoveryText.text = grabRecover.text;
        agilityText.text = grabAgility.text;

    }
}
