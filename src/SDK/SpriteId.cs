namespace com.bribevex.SDK
{
    /// <summary>
    /// Sprite ids; a background is two sprites in a row, left id and right id + 1.
    /// </summary>
    public enum SpriteId
    {
        MainSceneBackgroundLeft = 40,
        MainSceneBackgroundRight = 41,
        // Only the left half ships, so id + 1 is not defined.
        BattleSceneBackgroundLeft = 50,
        BoxNormal = 60,
        BoxOpened = 61,
    }
}
