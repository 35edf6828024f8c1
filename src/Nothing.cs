/// <summary>
/// Holds no data: a field of this type only carries an inspector attribute such as [Buttons].
/// </summary>
[System.Serializable]
public class Nothing {
}
