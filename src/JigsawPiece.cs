/*
 * A draggable puzzle piece that snaps to CorrectPosition when dropped close enough. Awake gives it
 * a transparent material at 0.6 alpha, and Start computes the snap box around CorrectPosition.
 * GameManager calls AdjustPosition when a piece is dropped, or PlaceInCorrectPosition when
 * pre-placing pieces.
 */
using UnityEngine;

public class JigsawPiece : MonoBehaviour
{

    public bool Placed;	
    public ParticleSystem CorrectAnswerVfx;
    private Vector2 snapThresholdMin;
    private Vector2 snapThresholdMax;    
    public Vector3 CorrectPosition;

    void Awake()
    {
        // Each piece gets a new Material, so alpha and texture changes on one piece do not affect
        // the others.
        this.GetComponent<Renderer>().material = new Material(Shader.Find("Custom/Unlit/Transparent"));
        Color materialCol = this.GetComponent<Renderer>().material.color;
        materialCol.a = .6f;
        this.GetComponent<Renderer>().material.color = materialCol;
    }  


    // Use this for initialization
    void Start()
    {
        // The snap box reaches half a piece either side of the correct spot; x uses pieceWidth
        // and y uses pieceHeight, and min.y sits above max.y.
        snapThresholdMin.x = CorrectPosition.x - (GameGlobalVar.pieceWidth * .5f);
        snapThresholdMin.y = CorrectPosition.y + (GameGlobalVar.pieceHeight * .5f);

        // CorrectPosition must be set before Start; later changes do not move the snap box.
        snapThresholdMax.x = CorrectPosition.x + (GameGlobalVar.pieceWidth * .5f);
        snapThresholdMax.y = CorrectPosition.y - (GameGlobalVar.pieceHeight * .5f);
    }

    public void AdjustPosition()
    {
        // A drop counts only if x lies between min.x and max.x and y between max.y and min.y,
        // edges included. For example, with correct x 2 and pieceWidth 1, x from 1.5 to 2.5 is
        // accepted.
        if (transform.position.x >= snapThresholdMin.x)
        {
            if (transform.position.y <= snapThresholdMin.y)
            {
                if (transform.position.x <= snapThresholdMax.x)
                {
                    if (transform.position.y >= snapThresholdMax.y)
                    {
                        PlaceInCorrectPosition();
                    }
                }
            }
        }
    }

    public void PlaceInCorrectPosition()
    {
        Placed = true;
        CorrectAnswerVfx.transform.position = CorrectPosition;
        CorrectAnswerVfx.Play(); 
        
        transform.position = CorrectPosition;
    }


}
