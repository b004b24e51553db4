using BayatGames.SaveGamePro;

/// <summary>
/// The piggy bank's deposit, kept in its own save file "PiggyBank.dat".
/// </summary>
public class PiggyBankData
{
    public class PigData
    {
        public double deposit;
    }

    const string SaveName = "PiggyBank.dat";

    // Piggy coins one opened red packet adds: the code names no share for it (Pig_Coefficient_Config
    // has no columns read and Pig_Coefficient is never requested), so a fixed number.
    const float PigIcon_Per_HB = 100;

    static PiggyBankData instance;
    static GameManager loadedFor;

    public PigData pigData;

    /// <summary>
    /// Loaded on first use in each scene (a new GameManager), so a reloaded scene reads the file.
    /// </summary>
    public static PiggyBankData Instance
    {
        get
        {
            if (instance == null || loadedFor != GameManager.Instance_)
            {
                instance = new PiggyBankData();
                instance.pigData = SaveGame.Load<PigData>(SaveName) ?? new PigData();
                loadedFor = GameManager.Instance_;
            }
            return instance;
        }
    }

    public void UpdatePiggyBank(int num)
    {
        pigData.deposit += num;
        SaveGame.Save(SaveName, pigData);
    }

    public float GetPigIcon()
    {
        return PigIcon_Per_HB;
    }
}
