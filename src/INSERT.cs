/// <summary>
/// Names three placement choices, BEFORE, AFTER and APPEND, valued 0 to 2.
/// </summary>
internal enum INSERT
{
    BEFORE = 0,
    AFTER,
    APPEND
}
