/*
 * Lists, once at Start, each Health object in the scene with its max health, one line per distinct
 * object name.
 */
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;

public class GetAllHP : MonoBehaviour
{
    public TextMeshProUGUI text;

    StringBuilder sb = new StringBuilder();
    List<string> names;
    // Start is called before the first frame update
    void Start()
    {
        getAllMobs();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void getAllMobs()
    {
        names = new List<string>();
        sb.Clear();
        Health[] healths = FindObjectsByType<Health>(FindObjectsSortMode.None);
        foreach (Health x in healths)
        {
            // Objects that share a name appear once, with the max health of whichever one the
            // unsorted search returned first.
            if (!names.Contains(x.name))
            {
                names.Add(x.name);
                sb.Append($"{x.gameObject.name}\tMax Health:{x.mHealth}\n");
            }
        }
        text.text = sb.ToString();
    }
}
