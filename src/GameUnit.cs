/*
 * A static helper that formats numbers as game-unit strings through one MUnit instance that every
 * call shares.
 */
using UnityEngine;
using Tool.GameUnit;
public class GameUnit
{
    
    private static Tool.GameUnit.MUnit mUnit;
    private static Tool.GameUnit.MUnit MUnit
    {
        get {
            // The instance is created on first access and reused after that.
            if (mUnit == null) {
                mUnit = new Tool.GameUnit.MUnit();
            }
            return mUnit;
        }
    }
    /// <summary>
    /// 把一个具体的数值转换为游戏单位字符串
    /// </summary>
    /// <param name="value"></param>
    /// <param name="bits"></param> 小数保留位数
    /// <returns></returns>
    public static string Unit(double value, int bits = 2)
    {
        return MUnit.ToUnit(value, bits);
    }

}
