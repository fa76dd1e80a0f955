/*
 * Scrolls a layer chosen by its KIND. MAIN_CLOUD drifts at addSpeed per second, while the city,
 * grass and air kinds move by StageManager.nowSpeed times addSpeed. When x reaches endPosition the
 * layer jumps back by the start-to-end span. If the stage area no longer matches its kind, the
 * layer is replaced by changePrefab at nextInstancePosition, with far and near layers swapping in
 * the order set by the shared StageManager flags.
 */
using UnityEngine;

public class LoopScroll : MonoBehaviour {

    private const float AIR_ADD_SPEED = 0.01f;
    private const float FAR_ADD_SPEED = 0.06f;
    private const float NEAR_ADD_SPEED = 0.1f;
    private const float FRONT_ADD_SPEED = 0.15f;

    public float startPositiomn;
    public float endPosition;
    private bool canChangeObject;
    public float addSpeed = 1;
    [SerializeField]
    private int conectionChangeSectionNum;
    private int baseSectionNum;
    [SerializeField]
    private Vector3 nextInstancePosition;

    [SerializeField]
    private KIND kind;
    private enum KIND
    {
        NONE = 0,
        MAIN_CLOUD = 1,

        FRONT_CITY = 2,
        FRONT_GRASS_FIELD = 3,

        NEAR_CITY_HOUSE_1 = 4,
        NEAR_CITY_HOUSE_2 = 5,
        NEAR_GRASS_FIELD_1 = 6,
        NEAR_GRASS_FIELD_2 = 7,

        FAR_CITY_HOUSE_1 = 8,
        FAR_CITY_HOUSE_2 = 9,
        FAR_GRASS_FIELD_1 = 10,
        FAR_GRASS_FIELD_2 = 11,

        BACKGROUND_AIR = 12,

        CLOUD = 13,

        START_GROUND = 14,
    }

    private StageManager stageManager;
    private Transform cacheTransform;

    [SerializeField]
    private GameObject changePrefab;

    private const float START_GROUND__RIGHT_LIMIT = 18.33f;

    void Start () {
        cacheTransform = transform;
        // MAIN_CLOUD and NONE never read stageManager in Move, CheckObjectChange or ScrollEnd, so
        // they run without a StageManager; every other kind needs one.
        if (kind != KIND.MAIN_CLOUD && kind != KIND.NONE
            && FindObjectOfType<StageManager>() != null)
        {
            stageManager = FindObjectOfType<StageManager>();
        }
        if (kind != KIND.MAIN_CLOUD && kind != KIND.NONE)
        {
            baseSectionNum = stageManager.sectionEndNum;
        }
    }
    
    void Update () {
        Move(kind);
        CheckObjectChange(kind);
        if (transform.position.x <= endPosition)
        {
            ScrollEnd();
        }
    }

    private void Move(KIND kind)
    {
        switch (kind)
        {
            case KIND.MAIN_CLOUD:
                // Translate defaults to local space, so an addSpeed of 2 moves the cloud 2 units
                // per second along its own left axis.
                transform.Translate(-1 * addSpeed * Time.deltaTime, 0, 0);
                break;

            case KIND.FRONT_CITY:
            case KIND.FRONT_GRASS_FIELD:
            case KIND.NEAR_CITY_HOUSE_1:
            case KIND.NEAR_CITY_HOUSE_2:
            case KIND.NEAR_GRASS_FIELD_1:
            case KIND.NEAR_GRASS_FIELD_2:
            case KIND.FAR_CITY_HOUSE_1:
            case KIND.FAR_CITY_HOUSE_2:
            case KIND.FAR_GRASS_FIELD_1:
            case KIND.FAR_GRASS_FIELD_2:
            case KIND.BACKGROUND_AIR:
                // This step is applied once per frame without Time.deltaTime. CLOUD, START_GROUND
                // and NONE are not moved at all.
                cacheTransform.position += Vector3.left * (stageManager.nowSpeed * addSpeed);
                break;
        }
    }

    private void CheckObjectChange(KIND kind)
    {
        // City kinds request a swap whenever the stage is not FIRST, and grass kinds whenever it
        // is not SECOND; the flag is raised again each frame while that holds.
        switch (kind)
        {
            //ライン移動
            case KIND.FRONT_CITY:
            case KIND.NEAR_CITY_HOUSE_1:
            case KIND.NEAR_CITY_HOUSE_2:
            case KIND.FAR_CITY_HOUSE_1:
            case KIND.FAR_CITY_HOUSE_2:
                if (stageManager.stage != StageManager.STAGE_AREA.FIRST)
                {
                    canChangeObject = true;
                }
                break;

            //ライン移動
            case KIND.FRONT_GRASS_FIELD:
            case KIND.NEAR_GRASS_FIELD_1:
            case KIND.NEAR_GRASS_FIELD_2:
            case KIND.FAR_GRASS_FIELD_1:
            case KIND.FAR_GRASS_FIELD_2:
                if (stageManager.stage != StageManager.STAGE_AREA.SECOND)
                {
                    canChangeObject = true;
                }
                break;
        }
    }

    private void FreerunChangeObject()
    {
        if (changePrefab != null)
        {
            // The replacement goes to the fixed world position nextInstancePosition, with no
            // rotation and no parent, no matter where this layer currently is.
            Instantiate(changePrefab, nextInstancePosition, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    private void ScrollEnd()
    {
        // Moves right by startPositiomn minus endPosition in local axes; with start 20 and end -20
        // the layer jumps 40 units back.
        transform.Translate(-1 * (endPosition - startPositiomn), 0, 0);

        if (canChangeObject)
        {
            // FRONT kinds and BACKGROUND_AIR swap at once, while far and near kinds wait on the
            // shared flags so that the far pair finishes before the near pair starts.
            switch (kind)
            {
                //たまラン
                case KIND.FRONT_CITY:
                case KIND.FRONT_GRASS_FIELD:
                case KIND.BACKGROUND_AIR:
                    FreerunChangeObject();
                    break;

                case KIND.FAR_CITY_HOUSE_1:
                case KIND.FAR_GRASS_FIELD_1:
                    stageManager.farFirstChangeEnd = true;
                    FreerunChangeObject();
                    break;

                case KIND.FAR_CITY_HOUSE_2:
                case KIND.FAR_GRASS_FIELD_2:
                    if (stageManager.farFirstChangeEnd)
                    {
                        stageManager.farFirstChangeEnd = false;
                        stageManager.farChangeComplete = true;
                        FreerunChangeObject();
                    }
                    break;

                case KIND.NEAR_CITY_HOUSE_1:
                case KIND.NEAR_GRASS_FIELD_1:
                    if (stageManager.farChangeComplete)
                    {
                        stageManager.nearChageComplete = true;
                        FreerunChangeObject();
                    }
                    break;

                case KIND.NEAR_CITY_HOUSE_2:
                case KIND.NEAR_GRASS_FIELD_2:
                    if (stageManager.nearChageComplete)
                    {
                        // Near element 2 clears both completion flags, which returns the sequence
                        // to its start.
                        stageManager.nearChageComplete = false;
                        stageManager.farChangeComplete = false;
                        FreerunChangeObject();
                    }
                    break;
            }
            // A kind whose turn has not come drops the flag here and retries at its next wrap,
            // because CheckObjectChange sets it again.
            canChangeObject = false;
        }
    }
}
