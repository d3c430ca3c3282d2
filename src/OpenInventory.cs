using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class OpenInventory : MonoBehaviour
{
    public Canvas inventory;
    public Canvas startUI;
    public Canvas[] tabs;

    string ixmelixKey;
    public Camera camera;

    // Start is called before the first frame update
    void Start()
    {
        inventory.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.I))
        {
            // The lock mode is picked from the state before the toggle below, so closing locks the
            // cursor again and opening confines it to the window.
            if (inventory.gameObject.activeSelf)
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Confined;
            }

            inventory.gameObject.SetActive(!inventory.gameObject.activeSelf);
        }

        if (Input.GetKeyDown(KeyCode.X) && startUI.gameObject.activeSelf)
        {
            startUI.gameObject.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Mouse0) && inventory.gameObject.activeSelf)
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current)
            {
                position = Input.mousePosition
            };

            List<RaycastResult> results = new List<RaycastResult>();

            EventSystem.current.RaycastAll(pointerData, results);

            // Every hit is checked in turn, so if several named elements lie under the pointer,
            // the last one handled decides which tab stays visible.
            foreach (RaycastResult result in results)
            {
                switch (result.gameObject.name)
                {
                    case "serverkasten":
                        // Hiding every tab before showing one leaves only the chosen tab visible.
                        foreach (Canvas canvas in tabs)
                        {
                            canvas.gameObject.SetActive(false);
                        }
                        tabs[0].gameObject.SetActive(true);
                        break;

                    case "totab2":
                        foreach (Canvas canvas in tabs)
                        {
                            canvas.gameObject.SetActive(false);
                        }
                        tabs[1].gameObject.SetActive(true);
                        break;

                    case "totab3":
                        foreach (Canvas canvas in tabs)
                        {
                            canvas.gameObject.SetActive(false);
                        }
                        tabs[2].gameObject.SetActive(true);
                        break;
                }
            }
        }
    }
}
