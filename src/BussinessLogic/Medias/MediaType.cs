namespace ZalroLor.Core.BussinessLogic.Medias
{
    /// <summary>
    /// Medya dosyaları giderek artıyor.
    /// </summary>
    public enum MediaType : byte
    {
        Image, Audio, Video
    }
}
