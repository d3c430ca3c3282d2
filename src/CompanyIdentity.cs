/*
 * Shows a company's details and its CEO picture on the UI when any collider enters this object's
 * trigger. OnTriggerEnter fills the text from returnInfo, sets the image sprite, and sizes and
 * places the image from the imageX, imageY, imageW and imageH fields; this code never hides them
 * again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Linq.Expressions;

public class CompanyIdentity : MonoBehaviour
{
    [Header("Company Identity")]
    public string name;
    public string companyField;
    public int companyRank;
    public string companyTidbits;
    public string ceoName;
    public Sprite ceoImage;
    public string ceoTidbits;

    [Header("Display")]
    public TextMeshProUGUI uiInfo;
    public Image displayCeoImage;

    public float imageX;
    public float imageY;
    public float imageW;
    public float imageH;

    private void OnTriggerEnter(Collider other)
    {
        uiInfo.gameObject.SetActive(true);
        uiInfo.text = returnInfo();

        displayCeoImage.gameObject.SetActive(true);
        displayCeoImage.sprite = getCeoImage();
        displayCeoImage.rectTransform.sizeDelta = new Vector2(imageW, imageH);
        displayCeoImage.rectTransform.anchoredPosition = new Vector2(imageX, imageY);


        
    }


    public string returnInfo()
    {
        StringBuilder sb = new StringBuilder();
        // Each field becomes its own line, with a blank line before the CEO part, and the result
        // ends without a trailing newline.
        sb.Append(
            $"Company: {name}\n" +
            $"Is Active in: {companyField}\n" +
            $"Rank: {companyRank}\n" +
            $"{companyTidbits}\n\n" +
            $"CEO: {ceoName}\n" +
            $"{ceoTidbits}" 
        );
        return sb.ToString();
    }

    public Sprite getCeoImage()
    {
        return ceoImage;
    }
}
