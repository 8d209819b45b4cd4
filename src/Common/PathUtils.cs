namespace com.bribevex.Common
{
    /// <summary>
    /// Resource paths, relative to Resources and without extension.
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// Folder prefix of the brick prefabs, e.g. "Brick/RedPacketCube".
        /// </summary>
        public static string BrickPrefabResourcePath => "Brick/";

        /// <summary>
        /// Folder of the brick skin materials, e.g. "Brick/Materials/Skin0/ColorFullCube".
        /// </summary>
        public static string BrickMaterialResourcePath => "Brick/Materials";

        /// <summary>
        /// Folder of the sprites, named by SpriteId.
        /// </summary>
        public static string SpriteResourcePath => "Sprite";

        /// <summary>
        /// Folder of the sound clips, named by AudioId.
        /// </summary>
        public static string AudioResourcePath => "Audio";

        public static string UI3DActorRenderTextureResourcePath => "UI3D/UI3DActorRenderTexture";

        public static string UI3DLightResourcePath => "UI3D/UI3DLight";

        /// <summary>
        /// Joins two resource path parts with one '/'.
        /// </summary>
        public static string CombinePath(string a, string b)
        {
            if (string.IsNullOrEmpty(a))
                return b;
            return a.TrimEnd('/') + "/" + b.TrimStart('/');
        }
    }
}
