/*
 * A scene-wide singleton that steps through the tutorial pages in TabDidacticiels, showing one at
 * a time. Next moves both its own index and MouseDragDidacticiel.indexDidact forward. When its
 * index reaches 2 the tutorial ends: it is marked done, the mode is set to Fun and SceneHistoire
 * loads. Other scripts also call it to show and hide the finger hint sprites.
 */
using UnityEngine;

public class Didacticiel : MonoBehaviour
{
    public static Didacticiel instance;
    public GameObject[] TabDidacticiels;
    public SpriteRenderer SpriteDoigt1;
    public SpriteRenderer SpriteDoigt2;
    public SpriteRenderer SpriteDoigt3;
    private int iIndexDidact = 0;

    void Awake()
    {
        // Set in Awake so button scripts can reach it; the last instance to wake wins.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        foreach (var item in TabDidacticiels)
        {
            item.SetActive(false);
        }

        // TabDidacticiels needs at least one entry.
        TabDidacticiels[iIndexDidact].SetActive(true);
    }

    public void Next()
    {
        iIndexDidact++;
        // isEnd is true at 2, so Next only ever shows pages 0 and 1; calling Next from page 1 ends
        // the tutorial.
        if (!isEnd())
        {
            MouseDragDidacticiel.indexDidact++;
            foreach (var item in TabDidacticiels)
            {
                item.SetActive(false);
            }

            TabDidacticiels[iIndexDidact].SetActive(true);
        }
        else
        {
            EndTuto();
        }
    }
    bool isEnd()
    {
        if (iIndexDidact == 2)
            return true;
        else
            return false;
    }
    public void Refresh()
    {
        // Moves back two pages, no lower than 0, and moves the drag index back two, no lower than
        // 1; a page index of 1 and drag index of 2 become 0 and 1.
        iIndexDidact = Mathf.Max(iIndexDidact - 2, 0);
        MouseDragDidacticiel.indexDidact = Mathf.Max(MouseDragDidacticiel.indexDidact - 2, 1);
        foreach (var item in TabDidacticiels)
        {
            item.SetActive(false);
        }

        TabDidacticiels[iIndexDidact].SetActive(true);

    }
    public void EndTuto()
    {
        Debug.Log("EndTuto");
        // A stored Tuto value of 1 marks the tutorial as finished.
        PlayerPrefs.SetInt("Tuto", 1);
        PlayerPrefs.SetString("Mode", "Fun");
        Application.LoadLevel("SceneHistoire");
    }

    public void CacherDoigt()
    {

        SpriteDoigt1.enabled = false;
        SpriteDoigt2.enabled = false;

    }
    public void CacherDoigt2()
    {
        SpriteDoigt3.enabled = false;
    }
    public void AfficheDoigt2()
    {
        SpriteDoigt3.enabled = true;
    }
    public void AfficheDoigt()
    {

        SpriteDoigt1.enabled = true;
        SpriteDoigt2.enabled = true;

    }
}
