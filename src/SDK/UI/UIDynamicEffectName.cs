namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Dynamic effects; each name is a prefab under UI/DynamicEffect.
    /// </summary>
    public enum UIDynamicEffectName
    {
        QiPao,
    }
}
