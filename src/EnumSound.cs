/// <summary>
/// 音效名称
/// </summary>
public enum EnumSound
{
    button
}
