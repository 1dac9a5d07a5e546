namespace VeltaRio.Settings
{
    /// <summary>
    /// What a pattern does: match its own type and object, or combine its children. Callers
    /// spell a plain match more than one way (a new pattern is set to All, the always-true root
    /// child to ALWAYSTRUE): those spellings are the same value as Match.
    /// </summary>
    public enum MatchLogic
    {
        Match,
        AND,
        OR,
        NOT,
        All = Match,
        ALWAYSTRUE = Match,
        Empty = Match
    }
}
