namespace Common
{
    /// <summary>
    /// Members are numbered 0 and 1 in declared order; reordering changes them.
    /// </summary>
    public enum Gender { Male, Female }
}
