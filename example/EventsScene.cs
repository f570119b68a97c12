using UnityEngine;
using static Build;

/// <summary>
/// The tween library's event demo (EventListenersScatteredCS): a row of objects, each listening
/// for the colour and jump events. Distances are in plain units here, so the colour delay grows
/// by 0.05 s a unit. Each object is turned so that its forward axis points up: a jump lifts it.
/// </summary>
public static class EventsScene
{
    public static void Load()
    {
        Engine.NewScene();
        for (int i = 0; i < 5; i++)
        {
            GameObject cube = Node("Cube" + (i + 1), null, -8 + 4 * i, i % 2 == 0 ? 0 : 1, typeof(Renderer));
            cube.transform.rotation = Quaternion.Euler(-90, 0, 0);
            cube.GetComponent<Renderer>().material.color = new Color(0.2f * i, 0.8f, 1f - 0.2f * i);
            Rigidbody body = cube.AddComponent<Rigidbody>();
            body.useGravity = false;
            body.mass = 1f;
            body.drag = 2f;
            cube.AddComponent<EventListenersScatteredCS>();
        }
        Engine.LoadScene();
    }
}
