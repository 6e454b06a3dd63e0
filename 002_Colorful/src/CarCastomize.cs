/*
 * Copies a car's saved customization onto shared materials: body color, an optional body texture
 * from StoreBodyTexture, and a neon tint. It reapplies whenever the component is enabled and
 * whenever ColorChangeEvent raises onChangeCastomize, and it unsubscribes on destroy.
 */
using UnityEngine;

public class CarCastomize : MonoBehaviour {
	public CarManager.PlayerCar car;
	public Material bodyMat;
	public Material neonMat;
	private StoreBodyTexture storeTexture;
	
	void Awake () {
		ColorChangeEvent.onChangeCastomize += ApplyColor;
		storeTexture = FindObjectOfType (typeof(StoreBodyTexture)) as StoreBodyTexture;
	}
	void OnEnable () {
		ApplyColor ();
	}
	void ApplyColor () {
		bodyMat.color = CarManager.Instance[car].castomizeCar.bodyColor.GetColor();
		
		// An index of -1 means no texture, so the material's texture is cleared.
		if (CarManager.Instance [car].castomizeCar.indexBodyTexture != -1) {
			bodyMat.mainTexture = storeTexture.textureBody [CarManager.Instance [car].castomizeCar.indexBodyTexture];
		} else {
			bodyMat.mainTexture = null;
		}
		
		if (neonMat) {
			float alpha = neonMat.GetColor ("_TintColor").a;
			neonMat.SetColor ("_TintColor", CarManager.Instance [car].castomizeCar.neonColor.GetColor ());
			// The neon alpha becomes 35 percent of the chosen color's alpha, so an alpha of 1
			// becomes 0.35.
			neonMat.SetColor ("_TintColor", new Color (neonMat.GetColor ("_TintColor").r, neonMat.GetColor ("_TintColor").g, neonMat.GetColor ("_TintColor").b, 0.35f * neonMat.GetColor ("_TintColor").a));
				
		}
		
	}
	void OnDestroy () {
		
		ColorChangeEvent.onChangeCastomize -= ApplyColor;
	}
}
