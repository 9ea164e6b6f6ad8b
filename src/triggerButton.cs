using UnityEngine;

/// <summary>
/// Fires once each time the pushed part crosses below zero, and re-arms only after it moves back
/// past 0.3, so jitter near zero never fires twice. With TriggerOnlyOnce it never re-arms.
/// </summary>
public class triggerButton : ParamaterisedObject
{
    public GameObject[] TriggerThings;
    public bool TriggerOnlyOnce;
    public LPJointPrismatic prismo;
    public GameObject PushyPart;

    bool IgnoreTrigger;
	// Update is called once per frame
	void Update ()
    {
        if (!IgnoreTrigger)
        {
            // Crossing zero fires the trigger and blocks repeats until re-armed below.
            if (PushyPart.transform.localPosition.x < 0)
            {
                IgnoreTrigger = true;
                Trigger();
            }
        }

        if (IgnoreTrigger)
        {
            if (PushyPart.transform.localPosition.x > 0.3f && !TriggerOnlyOnce)
            {
                IgnoreTrigger = false;
            }
        }
	}

    void Trigger()
    {
        foreach (GameObject g in TriggerThings)
            g.SendMessage("TriggerMe", SendMessageOptions.DontRequireReceiver);
    }

    protected override bool CheckChange()
    {
        return CheckThingScale(gameObject);
    }

    protected override void Setup()
    {
        // The slide limit follows the button's width: a scale of 2 gives -1.
        prismo.LowerLimit = -0.5f * transform.localScale.x;
    }
}
