/*
 * Each update copies intensity and colour from each Sun into the matching SunShafts effect on the
 * main camera, at PeriodicUpdater's interval.
 */
using UnityEngine;

public class UpdateSunshafts : PeriodicUpdater {


    struct Shaft
    {
        public SunShafts sunShaftScript;
        public Sun sun;
    }

    Shaft[] shafts;

    public float scalar = 1;

    protected override void OnInitialize()
    {
        reInitialize();
    }

	protected override void OnUpdate()
    {
        // shafts is built in OnInitialize, which PeriodicUpdater runs before the update loop
        // starts.
        foreach (Shaft sh in shafts)
        {
            sh.sunShaftScript.sunShaftIntensity = sh.sun.getSunshaftIntensity();
            sh.sunShaftScript.sunColor = sh.sun.shaftColor;
        }
	}

    // Call this when the shafts array must be reinitialized (e.g. when the sun script settings change)
    public void reInitialize()
    {
        SunShafts[] sunShaftScripts = Camera.main.GetComponents<SunShafts>();

        // One entry is made per SunShafts component, so the array is rebuilt whenever the camera's
        // effects change.
        shafts = new Shaft[sunShaftScripts.Length];

        int i = 0;
        foreach (SunShafts sunShaftScript in sunShaftScripts)
        {
            shafts[i].sunShaftScript = sunShaftScript;
            // Each effect's sunTransform must carry a StayTowardsSun whose sun has a Sun
            // component; that chain pairs the effect with its Sun.
            shafts[i].sun = sunShaftScript.sunTransform.gameObject.GetComponent<StayTowardsSun>().sun.gameObject.GetComponent<Sun>();
            i++;
        }
    }
}
