using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour {

	GameObject m_promotion;
	Image m_image;

	public static CrossPromotion Instance;

	int m_index;

	string IOSConfigURL = "https://promo.example/ios/cross_promo/config_v1.txt";
	string AndroidConfigURL = "https://promo.example/CrossPromotions/Android/config_android.txt";

	string m_redirectURL = string.Empty;
	string m_imageURL = string.Empty;

	public static int INDEX = 2;

	void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start () {
		Instance = this;

		m_promotion = transform.Find("Canvas").gameObject;
		m_image = transform.Find(targetObject).GetComponent<Image>();
		m_promotion.SetActive(false);

		StartCoroutine("Initialize", INDEX);
	}

	public string targetObject = "Canvas/Panel/PromoImage";

	private class PromoData {
		public string id;
		public string imageURL;
		public string redirectURL;
	}
	
	List<PromoData> data = new List<PromoData>();
	
	
	IEnumerator Initialize(int index) {
		Debug.Log("CrossPromotion Initialize");
		if (data.Count <= 0) {
			string configURL = IOSConfigURL;
			#if UNITY_ANDROID
			configURL = AndroidConfigURL;
			#endif
			WWW www = new WWW(configURL);
			
			yield return www;
			
			if (www.error == null) {
				string[] dataLines = www.text.Split('\n');
				
				for (int ctr = 0; ctr < dataLines.Length; ctr++) {
					Debug.Log(dataLines[ctr]);
					if (dataLines[ctr].Trim() != string.Empty && !dataLines[ctr].StartsWith("#")) {
						string[] dataItems = dataLines[ctr].Split(',');
						PromoData pd = new PromoData();
						pd.id = dataItems[0];
						pd.imageURL = dataItems[1];
						pd.redirectURL = dataItems[2];
						data.Add(pd);
					}
					
				}
			}
		}
		PreCachePromo(index);
	}

	void PreCachePromo(int index) {
		if (data.Count > 0) {
			m_index = index % data.Count;
			m_redirectURL = data[m_index].redirectURL;
			
			if (m_imageURL != data[m_index].imageURL) {
				m_imageURL = data[m_index].imageURL;
				StartCoroutine(LoadImage(data[m_index].imageURL));
			}
		}
	}

	IEnumerator LoadImage(string url) {
		Debug.Log("Cross Promotion URL"+url);
		WWW www = new WWW(url);
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("Promo Image Loaded");
			Texture2D texture = www.texture;
			m_image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
	}

	public void ShowPromotion(int index) {
		m_promotion.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;

		if (m_image.sprite != null) {
			m_promotion.SetActive(true);
			m_image.gameObject.SetActive(true);
		} else {
			Debug.Log("Image Not cached "+data.Count);

			// Reset
			m_imageURL = string.Empty;
			StartCoroutine("Initialize", index);
		}
	}

	public void OpenURL() {
		if (m_redirectURL != string.Empty) {
			Application.OpenURL(m_redirectURL);
		}

		m_promotion.SetActive(false);
	}

	public void ClosePromo() {
		m_promotion.SetActive(false);

		// Reset
		m_imageURL = string.Empty;
	}
}
