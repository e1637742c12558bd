/*
 * Holds this object at a fixed height taken from the selected vehicle's front camera point, and
 * retries the lookup each frame until a GameManager exists.
 */
using UnityEngine;

public class RearMirror : MonoBehaviour {

	private GameManager gm;
	private Transform root,fc;
	
	private float fcp;

	/**
	 * Use this for initialization
	 */
	public virtual void Start (){
		initFrontCamPos();
	}
	
	public virtual void initFrontCamPos(){
		gm = (GameManager)FindObjectOfType(typeof(GameManager));
		
		if(gm != null){
			int i = LevelManager.selectedVehicleIndex;
		
			root = gm.vehicles[i].FindChild("body_main");
		
			fc = root.FindChild("FrontCamPos");
		
			// The height is sampled once, 0.3 above the point, so later vehicle height changes are
			// not followed.
			fcp = fc.transform.position.y + 0.3f;
			
		}/**NULLだったら、あきらめて次フレームまで待ち**/
		
	}

	/*Update*/
	public virtual void Update (){
		if(gm == null){
			initFrontCamPos();
		}
		
		if(fc != null){
			Vector3 position = transform.position;
			position.y = fcp;
			transform.position = position;
		}
		
	}
}
