// Holders that src only imports (`using GameTool;`, `using static X;`); no member is used.
namespace GameTool
{
}

public static class GameGlobalData
{
}

public static class LevelUpInfo
{
}

public static class LL_Common
{
}
