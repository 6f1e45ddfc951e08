/// <summary>
/// Contract for objects with hearts that TakeLives lowers by a given amount.
/// </summary>
public interface IHealthable
{
    int Hearts { get; set; }
    int Life { get; }
    void TakeLives(int life);
}
