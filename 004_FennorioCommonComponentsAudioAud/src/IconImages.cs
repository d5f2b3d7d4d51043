namespace Fennorio.CommonComponents.Audio.AudioWizard
{
    /// <summary>
    /// The title bar icons; each name is the key of an image in the main window's resources.
    /// </summary>
    public enum IconImages
    {
        Microphone,
        Warning
    }
}
