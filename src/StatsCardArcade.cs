/*
 * Mirrors the arcade selection's stat labels onto this card and picks the avatar. Index 0 of the
 * boss scroll shows the static avatar, and any other index shows that boss's still sprite.
 * CheckData repeats this every half second for the card's lifetime, and InsertData does it once on
 * demand.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class StatsCardArcade : MonoBehaviour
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

    public TextMeshProUGUI grabName;
    public TextMeshProUGUI grabPower;
    public TextMeshProUGUI grabStamina;
    public TextMeshProUGUI grabHealth;
    public TextMeshProUGUI grabRecover;
    public TextMeshProUGUI grabAgility;
    public TextMeshProUGUI grabOverall;

    private HorizontalScrollSnap data;

    private float average;

    public LegendsUI manager;

    private void Awake()
    {
        // Cached in Awake, so manager must already be set in the inspector when the object wakes.
        data = manager.BossSelectScroll;
    }

    void Start()
    {
        StartCoroutine(CheckData());
    }

    public void InsertData()
    {
        if (manager.currentIndex == 0)
        {
            // For index 0 the choice depends on the career-mode flag, which defaults to false.
            // CheckData shows the static avatar at index 0 without reading the flag and reruns
            // every half second.
            if (PlayerPrefsX.GetBool(Constants.PrefKeys.Bools.HasPlayedCareerMode, false))
            {
                staticAvatar.SetActive(true);
                bossImage.enabled = false;
            }
            else
            {
                staticAvatar.SetActive(false);
                bossImage.enabled = true;
                bossImage.sprite = data.ChildObjects[manager.currentIndex].GetComponent<BossSelectBtn>()._BossData.stillSprite;
            }
        }
        else
        {
            staticAvatar.SetActive(false);
            bossImage.enabled = true;
            bossImage.sprite = data.ChildObjects[manager.currentIndex].GetComponent<BossSelectBtn>()._BossData.stillSprite;
        }
        pName.text = grabName.text;
        powerText.text = grabPower.text;
        staminaText.text = grabStamina.text;
        healthText.text = grabHealth.text;
        recoveryText.text = grabRecover.text;
        agilityText.text = grabAgility.text;

        averageStatScore.text = grabOverall.text;
    }

    IEnumerator CheckData()
    {
        while(true)
        {
            if (manager.currentIndex == 0)
            {
                staticAvatar.SetActive(true);
                bossImage.enabled = false;
            }
            else
            {
                staticAvatar.SetActive(false);
                bossImage.enabled = true;
                // currentIndex must be within the scroll's ChildObjects, and each child needs a
                // BossSelectBtn.
                bossImage.sprite = data.ChildObjects[manager.currentIndex].GetComponent<BossSelectBtn>()._BossData.stillSprite;
            }

            pName.text = grabName.text;
            powerText.text = grabPower.text;
            staminaText.text = grabStamina.text;
            healthText.text = grabHealth.text;
            recoveryText.text = grabRecover.text;
            agilityText.text = grabAgility.text;

            averageStatScore.text = grabOverall.text;
            yield return new WaitForSeconds(.5f);
        }
    }

}
