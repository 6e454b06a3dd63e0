namespace Cinemachine
{
    /// <summary>The game-facing way in to the Cinemachine Runtime</summary>
    public static class CinemachineCoreAccess
    {
        /// <summary>The scene's Cinemachine Runtime, created on demand if the scene has none</summary>
        public static ICinemachineCore CoreInstance
        {
            get { return CinemachineRuntime.Instance; }
        }
    }
}
