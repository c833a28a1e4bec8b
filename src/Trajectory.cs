/*
 * Graphs a surface function with particles: a resolution × resolution grid spans the unit square
 * in x and z, and every frame each particle's height is set by the chosen function of its position
 * and time since level load. Red and blue colour follow x and z, and green follows the height.
 */
using UnityEngine;

public class Trajectory : MonoBehaviour
{
    /// <summary>
    /// The lower limit matters because the spacing divides by resolution - 1, which would be zero
    /// at 1.
    /// </summary>
    [Range(10, 100)]
    public int resolution = 10;

    private int currentResolution;

    private ParticleSystem.Particle[] points;

    public enum FunctionOption
    {
        Linear,
        Exponential,
        Parabola,
        Sine,
        Ripple
    }
    public FunctionOption function;
    delegate float FunctionDelegate(Vector3 p, float t);

    static FunctionDelegate[] functionDelegates =
    {
        Linear, Exponential, Parabola, Sine, Ripple
    };

    private void CreatePoints()
    {
        currentResolution = resolution;
        // Example: resolution 10 gives 100 particles spaced 1/9 apart, from 0 to 1 inclusive.
        points = new ParticleSystem.Particle[resolution * resolution];

        float increment = 1f / (resolution - 1);
        int i = 0;

        for (int x = 0; x < resolution; x++)
        {
            for (int z = 0; z < resolution; z++)
            {
                var p = new Vector3(x * increment, 0, z * increment);
                points[i].position = p;
                points[i].color = new Color(p.x, 0, p.z);
                points[i++].size = 0.05f;
            }
        }


    }

    void Update()
    {
        // Rebuilds the grid after a resolution change in the inspector or on the first frame.
        if (currentResolution != resolution || points == null)
        {
            CreatePoints();
        }

        // The enum value indexes the array, so the array order must match FunctionOption.
        FunctionDelegate f = functionDelegates[(int)function];
        float time = Time.timeSinceLevelLoad;
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 p = points[i].position;
            p.y = f(p, time);
            points[i].position = p;

            Color c = points[i].color;
            c.g = p.y;
            points[i].color = c;
        }
        // Requires a ParticleSystem on the same object; it is fetched every frame.
        gameObject.GetComponent<ParticleSystem>().SetParticles(points, points.Length);
    }

    static float Linear(Vector3 p, float t)
    {
        return p.x;
    }

    static float Exponential(Vector3 p, float t)
    {
        return p.x * p.x;
    }

    static float Parabola(Vector3 p, float t)
    {
        // Remaps x and z from 0..1 to -1..1, so the result is 1 along the centre lines and 0 at
        // the corners.
        p.x = 2f * p.x - 1f;
        p.z = 2f * p.z - 1f;
        return 1f - p.x * p.x * p.z * p.z;
    }

    static float Sine(Vector3 p, float t)
    {
        // The amplitudes 0.25, 0.1 and 0.15 add to 0.5, so the height stays between 0 and 1.
        return 0.5f + 0.25f * (Mathf.Sin(4f * Mathf.PI * p.x + 4f * t) *
                               Mathf.Sin(2f * Mathf.PI * p.z + t)) +
                      0.1f * Mathf.Cos(3f * Mathf.PI * p.x + 5f * t) *
                      Mathf.Cos(5f * Mathf.PI * p.z + 3f * t) +
                      0.15f * Mathf.Sin(Mathf.PI * p.x + 0.6f * t);
    }

    static float Ripple(Vector3 p, float t)
    {
        p.x -= 0.5f;
        p.z -= 0.5f;
        float squareRadius = p.x * p.x + p.z * p.z;
        // Waves spread out from the grid centre over time; dividing by 2 + 100 r² shrinks them
        // with distance, so at the centre the height swings between 0 and 1.
        return 0.5f + Mathf.Sin(15f * Mathf.PI * squareRadius - 2f * t) / (2f + 100f * squareRadius);
    }
}
