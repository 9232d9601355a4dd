/// <summary>
/// Kinds of gift item, numbered from 0 for Removead to 7 for Skin.
/// </summary>
public enum GiftItemType
{
    Removead,
    Coin,
    Crown,
    Spirit,
    Revive,
    InfiniteSpirit,
    InfiniteRevive,
    Skin,
}
