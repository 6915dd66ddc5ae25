/*
 * Turns a target transform like a wheel whose items sit 30 degrees apart. Init spreads the listed
 * items around the target and sets the resting angle for a chosen index. While a drag is flagged,
 * Update spins the target by an amount read from valuetarget's local x; otherwise it eases the
 * target toward quatEnd. DragEnd picks the item nearest the current angle, makes it the new rest
 * position and reports its index to the game controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollRectRotation : MonoBehaviour {

	public Transform target;
	public Vector3 Axis = Vector3.up;
	public float RotationSpeed = 100f;
	public float OrbitDegrees = 1f;
	public Transform valuetarget;

    public List<GameObject> m_ObjectList = new List<GameObject>();

    private bool bIsDraging;

    private Quaternion quatStart;
    private Quaternion quatEnd;

    private float fDestAngle;
    private float fStartAngle;
    private float fTime;

    public int iCurAngleIndex;
    public float fCurDistance;

    public float currentMoonDistance;
    public float DesiredMoonDistance;

    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle)
    {
        // Moves the point into pivot-relative space, rotates that offset, then adds the pivot
        // back.
        return angle * (point - pivot) + pivot;
    }

    public void AddItem(GameObject pObject){

        m_ObjectList.Add(pObject);
    }

    public int GetItemCount() {
        return m_ObjectList.Count;
    }

    public void Init(int iInCurAreaIndex){
        gameObject.SetActive(true);

        iCurAngleIndex = iInCurAreaIndex;

        int iCnt = m_ObjectList.Count;

        for(int i=0; i<iCnt; i++){
            GameObject pObject = m_ObjectList[i];

            // Item i is turned by -30*i degrees about the target starting from its current pose,
            // so Init expects items that have not been spread yet; a second call without Reset
            // turns them again.
            pObject.transform.RotateAround(target.position, Axis, -30 * i);
        }

        // quatEnd is a rotation about z only; for example, index 2 rests at 60 degrees.
        fDestAngle = iCurAngleIndex * 30F;
            
        quatStart = target.rotation;
        quatEnd = Quaternion.Euler(0F, 0F, fDestAngle);
    }

    public void Reset()
    {
        gameObject.SetActive(true);

        // Clearing the list as well means the next Init spreads only the items added after this
        // call.
        CommonClass.DeleteAllChildren(target);

        m_ObjectList.Clear();
    }

    public void UsingScroll(bool bUse)
    {
        gameObject.SetActive(bUse);
    }

    // Use this for initialization
    void Start () {
        if (target != null && valuetarget != null)
        {
            DesiredMoonDistance = Vector3.Distance(target.position, valuetarget.position);
        }

        bIsDraging = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (bIsDraging == true)
        {
            if (valuetarget != null)
            {
                // The spin rate scales with valuetarget's x offset: at x = 100 and 60 fps, that is
                // about 100 * 0.0167 * 0.75 = 1.25 degrees per frame.
                OrbitDegrees = valuetarget.localPosition.x * Time.deltaTime * 0.75F;
                target.RotateAround(target.position, Axis, OrbitDegrees);
            }
        }
        else
        {
            // A Slerp factor of deltaTime * 10 closes about a sixth of the remaining angle per
            // frame at 60 fps, which gives an ease-out.
            target.rotation = Quaternion.Slerp(target.rotation, quatEnd, Time.deltaTime * 10F);
        }
    }

    public void DragStart(){
        bIsDraging = true;
    }

    public void Drag(){
    }

    public void DragEnd(){
        bIsDraging = false;



        // The wheel's turn about z, 0..360 degrees (a quaternion holds half the angle); past the middle of the
        // empty arc after the last item, the wheel is nearer the first item.
        float fCurZ = (Mathf.Atan2(target.localRotation.z, target.localRotation.w) * 2F * Mathf.Rad2Deg + 360F) % 360F;
        if (fCurZ > 180F + (m_ObjectList.Count - 1) * 15F)
            fCurZ -= 360F;

        // Adding 15 before truncating rounds to the nearest 30-degree slot: 50 degrees gives
        // (int)(65/30) = 2. With five items, 300 degrees passes the 240 cut-off, becomes -60 and
        // gives index -1, which is clamped to 0 below.
        iCurAngleIndex = (int)((fCurZ + 15F) / 30F);

        if (iCurAngleIndex <= 0){
            iCurAngleIndex = 0;
        }else if (iCurAngleIndex >= (m_ObjectList.Count - 1)){
            iCurAngleIndex = m_ObjectList.Count - 1;
        }


        fDestAngle = iCurAngleIndex * 30F;

        quatStart = target.rotation;
        quatEnd = Quaternion.Euler(0F, 0F, fDestAngle);

        MyGameManager.GetGC().AreaEndDrag(iCurAngleIndex);
    }

    public void Test(){
    }
}
