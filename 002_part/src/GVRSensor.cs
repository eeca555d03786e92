using UnityEngine;

[System.Serializable]
public class GVRSensor : MonoBehaviour
{
    public bool Filtered = true;
    public int FilterSize = 5;

  	private bool FilterInitialized = false;
  	private float FilterInitYAngle = 0;
  	private System.Collections.Generic.List<Vector3> FilterStorage = new System.Collections.Generic.List<Vector3>();

  	private System.IntPtr MethodGetOrientation;

	private AndroidJavaClass SensorClass ;
	private System.IntPtr MethodInit;
  
	private float preX;
	private float preY;
	private Vector3 useAngle;

	public AndroidJavaClass ActClass ;
	public AndroidJavaObject ActInstance ;
	//zoom or not
	public bool zooming = false;
	public float zoomV;
	public float zoomH;
	
	public virtual void Start ()
	{
	    SensorClass = new AndroidJavaClass("com.zalnemex.samovr.engine.OVRSensor");
		if (null == SensorClass)
			Debug.LogWarning("Bubbletea 1 - SensorClass");

	    ActClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass jclassContext = new AndroidJavaClass("android.content.Context");
		if (null == ActClass)
			Debug.LogWarning("Bubbletea 2 - ActClass");

	    ActInstance = ActClass.GetStatic<AndroidJavaObject>("currentActivity");
		if (null == ActInstance)
			Debug.LogWarning("Bubbletea 3 - ActInstance");
		
		AndroidJavaObject jContext = ActInstance.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaObject jintent = ActInstance.Call<AndroidJavaObject>("getIntent");    
		if(null == jintent)
			Debug.LogWarning("Bubbletea 4 - jintent");
		
    	SensorClass.CallStatic("Init", jContext);
    	SensorClass.CallStatic<bool>("RiftConnect", jintent);

		Debug.LogWarning("Bubbletea 4 - End start");      
		float[] output = SensorClass.CallStatic<float[]>("JniGetOrientation");
    	preX = output[0];
		preY = output[1];
		
		useAngle.x = 0;
		useAngle.y = 0;
		useAngle.z = 0;
		zooming = false;
		zoomV = 0;
		zoomH = 0;
	}
	public virtual void endZoom ()
	{
		float[] output = SensorClass.CallStatic<float[]>("JniGetOrientation");
    	preX = output[0];
		preY = output[1];
		zoomV = 0;
		zoomH = 0;
	}
  	public virtual Quaternion GetOrientation()
	{	
		float[] output = SensorClass.CallStatic<float[]>("JniGetOrientation");
		
		float offsetV = preX - output[0];
		float offsetH = preY - output[1];
		if((offsetV*offsetV > 225)||(offsetH*offsetH > 225)){
			offsetV = 0;
			offsetH = 0;
		}
	    useAngle.x = (-output[0]); // Horizontal
	    useAngle.y = useAngle.y + offsetH; // Vertical
	    useAngle.z = output[2]; // roll
	    preX = output[0];
	    preY = output[1];

    	Vector3 inputOrientation = new Vector3(useAngle.x, useAngle.y, useAngle.z);


    	int i = 0;
    	if (Filtered)
    	{
        	if (!FilterInitialized)
        	{
            	FilterInitialized = true;
            	FilterInitYAngle = inputOrientation.y;
				i = 0;
				while(i < FilterSize)
				{
					FilterStorage.Add(Vector3.zero);
					i++;
				}  
					
				
				Debug.Log("Last idx " + FilterStorage.Count);
        	}
        	else
        	{
           		inputOrientation.y = inputOrientation.y - FilterInitYAngle;

	            i = 0;
	            while(i < FilterSize - 1)
	            {
	               FilterStorage[i] = FilterStorage[i+1];
	               i++;
	            }
	            FilterStorage[FilterSize - 1] = inputOrientation;
	           

	            // handle 360/0 degree problem
	            if (Mathf.Abs(FilterStorage[FilterSize - 1].y + FilterInitYAngle) > 90)
	            {
	                i = 0;
	                while (i < FilterSize - 1)
	                {
	                    // When the y value of next vector is around 360, add 360 to the current y if not 
						if ((FilterStorage[FilterSize - 1].y + FilterInitYAngle) * (FilterStorage[i].y + FilterInitYAngle) < 0)
						{
							if ((FilterStorage[i].y + FilterInitYAngle) < 0)
              				FilterStorage[i] = new Vector3(FilterStorage[i].x, FilterStorage[i].y + 360, FilterStorage[i].z);
            				else
              				FilterStorage[i] = new Vector3(FilterStorage[i].x, FilterStorage[i].y - 360, FilterStorage[i].z);
          				}
	                    i++;
	                }
	            }

	            // Calculate the smooth rate by measuring the "speed" of moving
	            float sigma_value = 100;  // DO NOT EDIT THIS EXCEPT EXPERIMENTS
	            Vector3 moveVector = FilterStorage[FilterSize - 1] - FilterStorage[FilterSize - 2];
	            float moveDistance = Mathf.Sqrt(moveVector.x * moveVector.x + moveVector.y * moveVector.y + moveVector.z * moveVector.z);
	            float diminish_speed = 2*Mathf.Exp(-moveDistance*moveDistance/sigma_value);
	            Vector3 ResultVector = Vector3.zero;
	            float weightSum = 0;
	            i = 0;
				float _nthTerm;
				float _expValue;
	            while(i < FilterSize) // Gaussian weighted filter
	            {
	                _nthTerm = FilterSize - 1 - i;
	                _expValue = Mathf.Exp(-_nthTerm*_nthTerm / (diminish_speed * FilterSize * FilterSize));
	                ResultVector = ResultVector + FilterStorage[i] * _expValue;
	                weightSum = weightSum + _expValue;
	                i++;
	            }
	            ResultVector = ResultVector / weightSum;
	            inputOrientation = ResultVector;

	        }
   		}
   	
		
   		return Quaternion.Euler(inputOrientation);
	}
}
