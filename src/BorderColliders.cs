/*
 * Builds four trigger box colliders around the main camera's visible area when the scene starts,
 * all parented to this object. It measures half the screen's width and height in world units from
 * the camera, sizes thin side and top/bottom strips from those values, then places each strip just
 * outside its screen edge at zPosition. The bottom strip is pushed further down by the ball's
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

public class BorderColliders : MonoBehaviour
{
    public float zPosition;
    public GameObject ball;

    private Vector2 screenSize;
    public float colThickness = 1f;


    void Start()
    {
        // Creates four empty objects keyed by side. The key becomes the object's name and decides
        // whether it is sized as a vertical or a horizontal strip.
        Dictionary<string, Transform> borderCollidersDict = new Dictionary<string, Transform>();
        borderCollidersDict.Add("Top", new GameObject().transform);
        borderCollidersDict.Add("Bottom", new GameObject().transform);
        borderCollidersDict.Add("Right", new GameObject().transform);
        borderCollidersDict.Add("Left", new GameObject().transform);

        Vector3 camPos = Camera.main.transform.position;

        // Half the visible width is the distance between the world points of the two bottom screen
        // corners, halved. Vector2.Distance ignores z.
        screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * 0.5f;
        screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height))) * 0.5f;

        foreach (KeyValuePair<string, Transform> col in borderCollidersDict)
        {
            col.Value.gameObject.AddComponent<BoxCollider2D>();
            col.Value.name = col.Key;
            col.Value.parent = this.transform;

            col.Value.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

            if (col.Key == "Left" || col.Key == "Right")
            {
                // Side strips are ten half-heights tall and top/bottom strips ten half-widths
                // wide, so they extend well past the screen corners.
                col.Value.localScale = new Vector3(colThickness, screenSize.y * 10, colThickness);
            }
            else
            {
                col.Value.localScale = new Vector3(screenSize.x * 10, colThickness, colThickness);
            }
        }

        // Adding half the thickness puts the strip's inner face on the edge. With a half-width of
        // 5 and a thickness of 1, Right's center is at camPos.x + 5.5.
        borderCollidersDict["Right"].position = new Vector3(camPos.x + screenSize.x + borderCollidersDict["Right"].localScale.x * 0.5f, camPos.y, zPosition);
        borderCollidersDict["Left"].position = new Vector3(camPos.x - screenSize.x - borderCollidersDict["Left"].localScale.x * 0.5f, camPos.y, zPosition);
        borderCollidersDict["Top"].position = new Vector3(camPos.x, camPos.y + screenSize.y + borderCollidersDict["Top"].localScale.y * 0.5f, zPosition);
        // The bottom strip also drops by twice the ball's world y scale, below the screen edge.
        borderCollidersDict["Bottom"].position = new Vector3(camPos.x, camPos.y - screenSize.y - ball.transform.lossyScale.y * 2f - borderCollidersDict["Bottom"].localScale.y * 0.5f, zPosition);
    }

    void Update()
    {

    }
}
