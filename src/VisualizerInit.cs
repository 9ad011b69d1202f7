/*
 * Draws a spectrum meter for one AudioSource. Start clones a template sprite into a V_xnum by
 * V_ynum grid and destroys the template. Each frame, Update reads the source picked by
 * _positionTxt, smooths its spectrum with a decaying peak hold and averages it into V_ynum bands.
 * VisHorGrid then lights cells along each band and sets the visualMixer fill.
 */
using UnityEngine;

public class VisualizerInit : MonoBehaviour {
	GameObject Obj_to_clone;
	GameObject Obj_frame;
	public int V_xnum = 1;
	public int V_ynum = 10;
	public float V_mnog = 1f;
	const int numSamples = 128;
	public float V_max_freq = 0.75f;
	/// <summary>
	/// Indexed [band, column], so V_ynum and V_xnum must stay at or below 100.
	/// </summary>
	GameObject[,] Obj_clone = new GameObject[100,100];
	float[] numberleft = new float[numSamples];
	float[] numberright = new float[numSamples];
	float[] total = new float[numSamples];
	public Color C_down;
	public Color C_up;
	public float V_dark;
	public GameObject Obj_aud_list;
	public UISprite visualMixer;
	public UILabel _positionTxt;
	bool isEnd;
	int V_sources_num;
	
	void  Start(){
		Obj_to_clone = transform.FindChild("Visualizer_BG").FindChild("Visualizer_element").gameObject;
		Obj_frame = transform.FindChild("Visualizer_BG").gameObject;
		//SETTING OBJECTS' POSITIONS
		InitHorGrid();
		Destroy(Obj_to_clone);
	}
	
	
	/// <summary>
	/// Linear interpolation; for example, V_middle(0, 1, 2, 4) = 0.5.
	/// </summary>
	float V_middle(float V_min, float V_max, int V_n, int V_n_max){
		return V_min + (V_max-V_min)*(float)V_n/V_n_max;
	}
	
	
	
	void Update() {
		V_sources_num = 0;
		numberleft = null;
		numberright = null;
		if (Obj_aud_list != null) {
			V_sources_num ++;
			AudioSource[] sources = Obj_aud_list.GetComponents<AudioSource>();
			// The label holds a 1-based index into the AudioSources on Obj_aud_list; the left and
			// right channel spectra are read separately.
			numberleft = sources [int.Parse(_positionTxt.text) - 1].GetSpectrumData (numSamples, 0, FFTWindow.BlackmanHarris);
			numberright = sources [int.Parse(_positionTxt.text) - 1].GetSpectrumData (numSamples, 1, FFTWindow.BlackmanHarris);
			
		}
		if ( V_sources_num != 0) {
			for(int i = 0; i<numSamples; i++){
				// Each bin is weighted by i+1, so bin 9 counts ten times its raw value.
				float v = V_mnog * (numberleft[i]+numberright[i])*(i+1)/ V_sources_num;
				// Peak hold: a lower new value lets total decay by 5% per frame, while a higher
				// one replaces it at once.
				if (total[i] > v){
					//RELEASE
					total[i] *= 0.95f;
				}
				if (total[i]<v){
					total[i]=v;
				}
			}
			int V_n_max = V_ynum;
			//VISUALIZE HORIZONTAL
			float V_gap = (int)(numSamples * V_max_freq)/(float)(V_n_max);
			for (int V_n = 0; V_n < V_n_max; V_n++) {
				int V_siz = 0;
				float V_value_sum = 0;
				for (int j = (int)(V_gap*V_n); j<(int)(V_gap*(V_n+1)); j++){
					
					V_siz++;
					V_value_sum += total[j];
				}
				if(V_siz==0){
					V_value_sum = 0;
				}else{
					V_value_sum /= V_siz;
				}
				if (V_value_sum > 1) {
					V_value_sum = 1;
				}
				VisHorGrid(V_n, V_value_sum);
			}
			
		}
	}
	
	//PREEETY HORIZONTAL DEPENDING ON DISTANCE TO CENTER
	void InitHorGrid(){
		float w_w = 0.98f/V_xnum;
		float w_h = 0.98f/V_ynum;
		for(int i = 0; i < V_xnum; i++){
			for(int j=0; j < V_ynum; j++){
				Vector3 pos = new Vector3(0f, 0f, 0f);
				GameObject TemporaryObject = Instantiate(Obj_to_clone, pos, Quaternion.identity) as GameObject;
				TemporaryObject.transform.parent = Obj_frame.transform;
				TemporaryObject.transform.localScale = new Vector3(1f, 1f, 1f);
				TemporaryObject.GetComponent<UISprite>().SetAnchor(Obj_frame.transform);
				TemporaryObject.GetComponent<UISprite>().leftAnchor.relative = 0.01f + i*w_w;
				TemporaryObject.GetComponent<UISprite>().rightAnchor.relative = 0.01f + (i+1)*w_w;
				TemporaryObject.GetComponent<UISprite>().bottomAnchor.relative = 0.01f + j*w_h;
				TemporaryObject.GetComponent<UISprite>().topAnchor.relative = 0.01f + (j+1)*w_h;
				TemporaryObject.GetComponent<UISprite>().updateAnchors = UIRect.AnchorUpdate.OnStart;
				float f;
				if(V_ynum == 1){
					f = 1;
				}else{
					// Brightness peaks mid-grid: with V_ynum 10 and V_dark 0.3, j=0 gives f=0.3
					// while j=4 or 5 gives about 0.92.
					f = V_dark + (1f-V_dark)*(1f - (float)Mathf.Abs(V_ynum-1-j*2)/(V_ynum-1));
				}
				TemporaryObject.GetComponent<UISprite>().color = new Vector4(V_middle(C_down.r, C_up.r, i, V_xnum)*f, V_middle(C_down.g, C_up.g, i, V_xnum)*f, V_middle(C_down.b, C_up.b, i, V_xnum)*f, V_middle(C_down.a, C_up.a, i, V_xnum));
				// Cells start hidden; VisHorGrid sets their alpha each frame.
				TemporaryObject.GetComponent<UISprite>().alpha = 0;
				Obj_clone [j, i] =  TemporaryObject;
			}
		}
	}
	
	void VisHorGrid(int i, float V_value_sum){
		isEnd = false;
		for(int j = 0; j < V_xnum; j++){
			if (isEnd){
				Obj_clone[i, j].GetComponent<UISprite>().alpha = 0;
			}else{
				// Columns fill left to right: with V_xnum 4 and a value of 0.6, columns 0 and 1
				// are full, column 2 gets (0.6-0.5)*4 = 0.4, and column 3 is hidden.
				if(V_value_sum >= (float)(j+1)/V_xnum){
					Obj_clone[i,j].GetComponent<UISprite>().alpha = 1;
				}else{
					Obj_clone[i,j].GetComponent<UISprite>().alpha = (V_value_sum - (float)j/V_xnum)*V_xnum;
					isEnd = true;
				}
			}
			// Each band call overwrites the fill, so it ends equal to the last band's value.
			visualMixer.fillAmount = V_value_sum;
		}
	}
}
