/*
 * Scrolls one background element left at the stage speed, wraps it back to the right once it
 * passes endPosition, and swaps it for changePrefab once the stage area no longer matches its own.
 * The wrap distance is the summed width of its lane's rects held by RunGameBuckGround, and a swap
 * replaces this element's entry in that list. Swaps are ordered by flags shared on StageManager:
 * far element ONE, far TWO, near ONE, then near TWO.
 */
using UnityEngine;

public class ScrollBackGround : MonoBehaviour
{
    const float AIR_ADD_SPEED = 0.01f;    //背景の空
    const float FAR_ADD_SPEED = 0.06f;    //遠景
    const float NEAR_ADD_SPEED = 0.1f;    //近景
    const float FRONT_ADD_SPEED = 0.15f;  //前景

    [SerializeField]
    private StageManager.STAGE_AREA stageArea;
    [SerializeField]
    private RunGameBuckGround.LANE myLane;
    [SerializeField]
    private float endPosition;
    [SerializeField]
    private float speedCoefficient;

    [SerializeField]
    protected ELEMENT_NUM elementNum = ELEMENT_NUM.ONE;
    private int baseSectionNum;
    private RunGameBuckGround runGameBuckGround;
    protected StageManager stageManager;
    protected bool canChangeObject;
    [SerializeField]
    private int conectionChangeSectionNum;
    [SerializeField]
    private GameObject changePrefab;
    protected RectTransform rectTransform;

   public enum ELEMENT_NUM
   {
       NONE = 0,
       ONE = 1,
       TWO = 2,
   }

   public int laneNumber;
   private float OutAreaObjectWidthHalf;

    private const float START_GROUND__RIGHT_LIMIT = 18.33f;

    void Start()
    {

        rectTransform = this.GetComponent<RectTransform>();


        runGameBuckGround = FindObjectOfType<RunGameBuckGround>();

        stageManager = FindObjectOfType<StageManager>();
        baseSectionNum = stageManager.sectionEndNum;
    }

    void Update()
    {
        Move();
        CheckObjectChange(stageArea);
        if (transform.position.x <= endPosition)
        {
            ScrollEnd();
        }
    }
    
    private void Move()
    {
        // Speed is nowSpeed times speedCoefficient per second; with nowSpeed 10 and coefficient
        // 0.5 the element moves 5 units per second.
        transform.position += (Vector3.left * (stageManager.nowSpeed * speedCoefficient) * Time.deltaTime);

    }

    private void CheckObjectChange(StageManager.STAGE_AREA area)
    {
        // Only FIRST and SECOND are checked. The flag is raised again every frame while the stage
        // differs, so an element whose swap turn has not come retries at each later wrap.
        switch (area)
        {
            //ライン移動
            case StageManager.STAGE_AREA.FIRST:
                if (stageManager.stage != StageManager.STAGE_AREA.FIRST)
                {
                    canChangeObject = true;
                }
                break;

                //ライン移動
            case StageManager.STAGE_AREA.SECOND:
                if (stageManager.stage != StageManager.STAGE_AREA.SECOND)
                {
                    canChangeObject = true;
                }
                break;
        }
    }

    protected void FreerunChangeObject()
    {
        if (changePrefab != null)
        {
            GameObject clone = Instantiate(changePrefab);
            clone.transform.parent = FindObjectOfType<RunGameBuckGround>().transform;
            RectTransform cloneRect = clone.GetComponent<RectTransform>();
            // OutAreaObjectWidthHalf is set by GetReturnDistance, which ScrollEnd runs first. With
            // OutAreaObjectWidthHalf 200 and a clone 300 wide, the offset is 50, so the clone sits
            // 50 units left of this element.
            Vector3 spaceVec = new Vector3(OutAreaObjectWidthHalf - cloneRect.sizeDelta.x / 2, 0, 0);

            cloneRect.position = this.rectTransform.position;
            cloneRect.position -= spaceVec;

            // The entry at laneNumber is removed before the clone is added, and Destroy takes
            // effect only at the end of the frame.
            runGameBuckGround.RemoveLaneRectList(myLane, laneNumber);
            Destroy(gameObject);
            runGameBuckGround.AddLaneRectList(myLane, cloneRect);
        }
    }

    protected virtual Vector3 GetReturnDistance()
    {
        var objWidth = rectTransform.sizeDelta.x * rectTransform.localScale.x;

        objWidth = 0;

        int OUTAREA = 0;


        // Sums each lane rect's width scaled by this element's localScale.x. Three rects 400 wide
        // at scale 1 give 1200, and index 0 sets OutAreaObjectWidthHalf to 200.
        for (int i = 0; i < runGameBuckGround.GetLaneRectList(myLane).Count; i++)
        {
            if (i == OUTAREA)
            {
                //width
                OutAreaObjectWidthHalf = (runGameBuckGround.GetLaneRectList(myLane)[i].sizeDelta.x * rectTransform.localScale.x) / 2;
                objWidth += (runGameBuckGround.GetLaneRectList(myLane)[i].sizeDelta.x * rectTransform.localScale.x);

            }
            else
            {
                objWidth += (runGameBuckGround.GetLaneRectList(myLane)[i].sizeDelta.x * rectTransform.localScale.x);
            }
        }

        return new Vector3(objWidth, 0, 0);
    }

    protected virtual void ScrollEnd()
    {
        // The wrap comes before any swap, so the clone is placed from the wrapped position with a
        // fresh OutAreaObjectWidthHalf.
        rectTransform.position += GetReturnDistance();

        if (canChangeObject)
        {
            // Only the FAR and NEAR lanes can swap. For other lanes, or for elementNum NONE, the
            // pending flag is just cleared.
            switch (myLane)
            {
                case RunGameBuckGround.LANE.FAR:
                    if (elementNum == ELEMENT_NUM.ONE)
                    {
                        stageManager.farFirstChangeEnd = true;
                        FreerunChangeObject();
                    }

                    if (elementNum == ELEMENT_NUM.TWO && stageManager.farFirstChangeEnd)
                    {
                        stageManager.farFirstChangeEnd = false;
                        stageManager.farChangeComplete = true;
                        FreerunChangeObject();
                    }
                    
                    break;

                case RunGameBuckGround.LANE.NEAR:
                    // Near swaps wait for farChangeComplete, and near element TWO clears both
                    // completion flags, which resets the sequence.
                    if (elementNum == ELEMENT_NUM.ONE && stageManager.farChangeComplete)
                    {
                        stageManager.nearChageComplete = true;
                        FreerunChangeObject();
                    }

                    if (elementNum == ELEMENT_NUM.TWO && stageManager.nearChageComplete)
                    {
                        stageManager.nearChageComplete = false;
                        stageManager.farChangeComplete = false;
                        FreerunChangeObject();
                    }
                    break;
            }
            canChangeObject = false;
        }
    }
}
