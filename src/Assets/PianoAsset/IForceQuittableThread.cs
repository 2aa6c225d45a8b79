namespace Assets.PianoAsset
{
    /// <summary>
    /// A song manager that runs on its own thread and can be asked to stop from the main thread.
    /// </summary>
    public interface IForceQuittableThread
    {
        void ForceQuit();
    }
}
