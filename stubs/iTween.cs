// Stand-in for the iTween plug-in: a tween component that carries its GameObject's position (or scale)
// to the target over the given seconds, evenly frame by frame, and removes itself at the end.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scale;
    Vector3 from, to;
    float time, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Add(target, false, position, time);
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        Add(target, false, target.transform.position + amount, time);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Add(target, true, scale, time);
    }

    static void Add(GameObject target, bool scale, Vector3 to, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.from = scale ? target.transform.localScale : target.transform.position;
        tween.to = to;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = elapsed >= time - 1e-4f;
        Vector3 now = done ? to : from + (to - from) * (elapsed / time);
        if (scale)
            transform.localScale = now;
        else
            transform.position = now;
        if (done)
            Destroy(this);
    }
}
