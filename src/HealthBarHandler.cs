/*
 * Drives a slider and a text that show the player's health. Start reads max and current health
 * from the HealthPlayer on obj, and UpdateHealthBar refreshes both views.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HealthBarHandler : MonoBehaviour
{
    public GameObject obj;
    public Canvas health;
    public Slider healthSlider;
    public TextMeshProUGUI healthText;

    private int maxHP;
    private int curHP;

    private void Start()
    {
        maxHP = obj.GetComponent<HealthPlayer>().mHealth;
        curHP = obj.GetComponent<HealthPlayer>().cHealth;
        healthSlider.maxValue = maxHP;
        healthSlider.value = curHP;
        UpdateHealthBar(curHP);
    }


    public void UpdateHealthBar(int health)
    {
        healthSlider.value = health;
        // Max health stays as read in Start, so 75 of 100 shows "HP:" above "75/100".
        healthText.text = string.Format("HP:\n{0}/{1}", health, maxHP);
    }
}
