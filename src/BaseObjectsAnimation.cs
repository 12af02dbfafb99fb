/*
 * Fades a base scene's lights, domes and platforms in an endless DOTween timeline each time the
 * component is enabled. Every start kills any earlier sequence, makes all images transparent
 * white, and then schedules fades at fixed times. Yellow lights fade in at 0 s and out at 1 s, and
 * blue lights fade in at 2 s and out at 3 s. The domes and platforms fade in at 3 s and out at 4
 * s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BaseObjectsAnimation : MonoBehaviour
{

    [SerializeField] 
    private Image platform1;

    [SerializeField]
    private Image platform2;

    [SerializeField]
    private Image platform3;

    [SerializeField]
    private Image platform4;

    [SerializeField]
    private Image kupol1;

    [SerializeField]
    private Image kupol2;

    [SerializeField]
    private Image[] blueLights;
   
    [SerializeField]
    private Image[] yellowLights;

    private Sequence sequence;

    public void OnEnable()
    {
        StartAnimate();
    }

    void StartAnimate()
    {
        // Killing the previous sequence first keeps a re-enable from leaving two looping timelines
        // tweening the same images.
        if (sequence != null)
        {
            sequence.Kill();
            sequence = null;
        }
        sequence = DOTween.Sequence();

        // White with zero alpha means each image starts hidden, and the DOFade calls below change
        // only alpha.
        var color = new Color(1, 1, 1, 0);
        kupol1.color = color;
        kupol2.color = color;
        platform1.color = color;
        platform2.color = color;
        platform3.color = color;
        platform4.color = color;

        foreach (var light in blueLights)
        {
            light.color = color;
        }

        foreach (var light in yellowLights)
        {
            light.color = color;
        }


        // Every fade takes half a second, so a group is fully shown 0.5 s after its start time.
        // For example, the yellow lights reach alpha 1 at 0.5 s and start fading out at 1 s.
        float duration = 0.5f;

        foreach (var light in yellowLights)
        {
            sequence.Insert(0f, light.DOFade(1, duration));
        }
        foreach (var light in yellowLights)
        {
            sequence.Insert(1f, light.DOFade(0, duration));
        }

        foreach (var light in blueLights)
        {
            sequence.Insert(2f, light.DOFade(1, duration));
        }
        foreach (var light in blueLights)
        {
            sequence.Insert(3f, light.DOFade(0, duration));
        }

        // The domes and platforms start appearing at 3 s, the same moment the blue lights begin to
        // fade out.
        sequence.Insert(3f, kupol1.DOFade(1, duration));
        sequence.Insert(3f, kupol2.DOFade(1, duration));
        sequence.Insert(3f, platform1.DOFade(1, duration));
        sequence.Insert(3f, platform2.DOFade(1, duration));
        sequence.Insert(3f, platform3.DOFade(1, duration));
        sequence.Insert(3f, platform4.DOFade(1, duration));

        sequence.Insert(4f, kupol1.DOFade(0, duration));
        sequence.Insert(4f, kupol2.DOFade(0, duration));
        sequence.Insert(4f, platform1.DOFade(0, duration));
        sequence.Insert(4f, platform2.DOFade(0, duration));
        sequence.Insert(4f, platform3.DOFade(0, duration));
        sequence.Insert(4f, platform4.DOFade(0, duration));

        // -1 repeats without end; one pass ends at 4.5 s, when the last fade-out finishes.
        sequence.SetLoops(-1);

    }
}
