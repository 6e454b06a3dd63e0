// The Cinemachine library's example. It does the host's part on the engine stand-in: a main
// camera, a target driving along, a fixed wide virtual camera and a follow camera (transposer,
// composer and noise). The follow camera is enabled (blend in), then disabled (blend back out),
// and the Unity camera's pose and the blend state are printed as the frames run.
using System;
using UnityEngine;
using Cinemachine;
using Cinemachine.Assets;

static class Program
{
    static GameObject sTarget;

    static void Main()
    {
        var main = new GameObject("Main Camera", typeof(Camera));
        main.tag = "MainCamera";
        Camera camera = main.GetComponent<Camera>();

        sTarget = new GameObject("Car");

        // Virtual cameras are built inactive, as a scene load would, and registered when enabled.
        // The wide camera is fixed above the road, looking along it.
        var wide = MakeVirtualCamera("WideCam", new Vector3(0f, 15f, -30f), Quaternion.Euler(20f, 0f, 0f), null);

        // The follow camera is set up before it is enabled, so its settings are in place when it registers.
        var follow = MakeVirtualCamera("FollowCam", Vector3.zero, Quaternion.identity, vc =>
        {
            var transposer = ScriptableObject.CreateInstance<TransposerSettings>();
            transposer.OffsetFromTarget = new Vector3(0f, 2f, -8f);
            transposer.TrackingSpeeds = new Vector3(0.3f, 0.3f, 0.3f);
            var composer = ScriptableObject.CreateInstance<ComposerSettings>();
            composer.Dutch = 5f;
            var noise = ScriptableObject.CreateInstance<NoiseSettings>();
            noise.OrientationNoise = new[] { new NoiseSettings.TransformNoiseParams
            {
                X = new NoiseSettings.NoiseParams { Frequency = 0.5f, Amplitude = 1f },
                Y = new NoiseSettings.NoiseParams { Frequency = 0.4f, Amplitude = 1f }
            } };
            vc.m_TransposerSettings = transposer;
            vc.m_ComposerSettings = composer;
            vc.m_NoiseSettings = noise;
            vc.CameraTransposerTarget = sTarget.transform;
            vc.CameraComposerTarget = sTarget.transform;
        });
        wide.gameObject.SetActive(true);

        ICinemachineCore core = CinemachineCoreAccess.CoreInstance;
        Console.WriteLine("-- only WideCam");
        Run(core, camera, 0.5f);
        Console.WriteLine("-- FollowCam enabled: it takes over from WideCam with a blend");
        follow.gameObject.SetActive(true);
        Run(core, camera, 2f);
        Console.WriteLine("-- FollowCam disabled: WideCam takes over again with a blend");
        follow.gameObject.SetActive(false);
        Run(core, camera, 1.5f);
    }

    static CinemachineVirtualCamera MakeVirtualCamera(string name, Vector3 position, Quaternion rotation,
        Action<CinemachineVirtualCamera> setup)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(false);
        var vcam = go.AddComponent<CinemachineVirtualCamera>();
        if (setup != null)
            setup(vcam);
        return vcam;
    }

    /// <summary>Drives the target along +z at 10 m/s and prints every quarter second</summary>
    static void Run(ICinemachineCore core, Camera camera, float seconds)
    {
        int frames = (int)Math.Round(seconds / Player.FrameTime);
        for (int i = 1; i <= frames; ++i)
        {
            sTarget.transform.position += new Vector3(0f, 0f, 10f * Player.FrameTime);
            Player.Step();
            if (i % 15 != 0)
                continue;

            string from, to;
            float progress, total;
            AnimationCurve curve;
            core.GetToFromBlendIndices(out from, out to, out progress, out total, out curve);
            Vector3 p = camera.transform.position;
            Vector3 e = camera.transform.rotation.eulerAngles;
            Console.WriteLine(string.Format(
                "t={0,5:F2}  target z={1,6:F2}  camera pos=({2,6:F2},{3,6:F2},{4,6:F2}) rot=({5,6:F1},{6,6:F1},{7,6:F1}) fov={8:F1}  live={9}  blend {10} -> {11} {12:P0} of {13:F1}s",
                Time.time, sTarget.transform.position.z, p.x, p.y, p.z, e.x, e.y, e.z, camera.fieldOfView,
                core.GetActiveVirtualCamera().Name, from, to, Math.Max(progress, 0f), total));
        }
    }
}
