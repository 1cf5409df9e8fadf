namespace main {
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using java.util;
using kairo.unity.util;
using game;
using data;

public partial class AppData {
    // Index in save_.ints of the map growth count (reward command 13).
    private const int SAVE_MAP_GROW = 30;

    private static System.Random random_ = new System.Random();

    public ChipModel[] chipModels_;
    public ItemData[] itemData_;
    public SyumiData[] syumiData_;
    public KoseiData[] koseiData_;
    public Character[] characters_;
    public MapData[] mapData_;
    public SozaiData[] sozaiData_;
    public SyouhinData[] syouhinData_;
    public EquipData[] equipData_;
    public StageData[] stageData_;
    public StageGroupData[] stageGroupData_;
    public StageShopData[] stageShopData_;
    public KichiEquipData[] kichiEquipData_;
    public CompanyData[] companyData_;
    public CompanySkillData[] companySkillData_;
    public TeamBattleData[] teamBattleData_;
    public TeamPatrolData[] teamPatrolData_;
    public CombinationData[] combinationData_;
    public RouletteData[] rouletteData_;
    public ZissekiData[] zissekiData_;
    public YuudouTextData[] yuudouTextData_;
    public ClothData[] clothData_;
    public FukubikiData[] fukubikiData_;

    public void LoadMasterData() {
        chipModels_ = LoadTable<ChipModel>("chipModels");
        itemData_ = LoadTable<ItemData>("itemData");
        syumiData_ = LoadTable<SyumiData>("syumiData");
        koseiData_ = LoadTable<KoseiData>("koseiData");
        characters_ = LoadTable<Character>("characters");
        mapData_ = LoadTable<MapData>("mapData");
        sozaiData_ = LoadTable<SozaiData>("sozaiData");
        syouhinData_ = LoadTable<SyouhinData>("syouhinData");
        equipData_ = LoadTable<EquipData>("equipData");
        stageData_ = LoadTable<StageData>("stageData");
        stageGroupData_ = LoadTable<StageGroupData>("stageGroupData");
        stageShopData_ = LoadTable<StageShopData>("stageShopData");
        kichiEquipData_ = LoadTable<KichiEquipData>("kichiEquipData");
        companyData_ = LoadTable<CompanyData>("companyData");
        companySkillData_ = LoadTable<CompanySkillData>("companySkillData");
        teamBattleData_ = LoadTable<TeamBattleData>("teamBattleData");
        teamPatrolData_ = LoadTable<TeamPatrolData>("teamPatrolData");
        combinationData_ = LoadTable<CombinationData>("combinationData");
        rouletteData_ = LoadTable<RouletteData>("rouletteData");
        zissekiData_ = LoadTable<ZissekiData>("zissekiData");
        yuudouTextData_ = LoadTable<YuudouTextData>("yuudouTextData");
        clothData_ = LoadTable<ClothData>("clothData");
        fukubikiData_ = LoadTable<FukubikiData>("fukubikiData");
    }

    /// <summary>
    /// res/NAME.tsv, one row a line; the row's first column is its slot, so the table may be
    /// sparse and is as long as the largest id + 1. Each row goes to new T(id, row).
    /// </summary>
    private static T[] LoadTable<T>(string name) {
        var rows = new List<KeyValuePair<int, string>>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "res", name + ".tsv"))) {
            if (line.Trim().Length > 0) {
                rows.Add(new KeyValuePair<int, string>(int.Parse(line.Split('\t')[0]), line));
            }
        }
        T[] table = new T[rows.Count == 0 ? 0 : rows.Max(r => r.Key) + 1];
        foreach (var row in rows) {
            table[row.Key] = (T)Activator.CreateInstance(typeof(T), row.Key, row.Value);
        }
        return table;
    }

    public static int[] GetIntArray(string src) {
        return src.Trim().Length == 0 ? new int[0] : Array.ConvertAll<string, int>(src.Split(','), int.Parse);
    }

    public static int[][] GetInt2Array(string src) {
        return src.Trim().Length == 0 ? new int[0][] : Array.ConvertAll<string, int[]>(src.Split('/'), GetIntArray);
    }

    public static int Clamp(int value, int min, int max) {
        return Math.Max(min, Math.Min(value, max));
    }

    public static int ClampMin(int value, int min) {
        return Math.Max(value, min);
    }

    public static int ClampMax(int value, int max) {
        return Math.Min(value, max);
    }

    public static long ClampMax(long value, long max) {
        return Math.Min(value, max);
    }

    /// <summary>0 .. max-1; 0 when max is 0 or less.</summary>
    public static int Random(int max) {
        return max <= 0 ? 0 : random_.Next(max);
    }

    public static void Random4battle_init() {
        random_ = new System.Random(Environment.TickCount);
    }

    public static int GetHour() {
        return DateTime.Now.Hour;
    }

    public static int GetMinute() {
        return DateTime.Now.Minute;
    }

    public static int GetSecond() {
        return DateTime.Now.Second;
    }

    public long GetMoney() {
        return money_.Get();
    }

    /// <summary>The cost of every owned chip model piece (haveChipModels_ counts them by id).</summary>
    public int GetTotalBuildingCost() {
        int cost = 0;
        for (int i = 0; i < haveChipModels_.Length; i++) {
            if (chipModels_[i] != null && haveChipModels_[i] > 0) {
                cost += chipModels_[i].cost_ * haveChipModels_[i];
            }
        }
        return cost;
    }

    /// <summary>The acquired companies, the player's own (id 0) left out.</summary>
    public Vector<CompanyData> GetKogaisyaList() {
        Vector<CompanyData> list = new Vector<CompanyData>();
        foreach (CompanyData company in companyData_) {
            if (company != null && company.id_ != CompanyData.ID_0 && company.state_ == CompanyData.STATE_GETTED) {
                list.AddElement(company);
            }
        }
        return list;
    }

    /// <summary>The item becomes found; flag marks it new.</summary>
    public void SetFindItem(int index, bool flag) {
        itemData_[index].state_ = RowData.STATE_FINDED;
        itemData_[index].new_ = flag;
    }

    /// <summary>
    /// True when every term row {0, kind, arg} holds: kind 10 the daily term (always holds; the
    /// stage's GetRestTime counts down to the day's end), 1 stage arg cleared on any difficulty,
    /// 2 company arg acquired. Any other kind fails. An empty script holds.
    /// </summary>
    public bool CheckTermScript(int[][] script, object arg) {
        foreach (int[] term in script) {
            bool holds = term[1] == 10
                || term[1] == 1 && (stageData_[term[2]].IsClear() || stageData_[term[2]].IsClearHard() || stageData_[term[2]].IsClearVeryHard())
                || term[1] == 2 && companyData_[term[2]].state_ == CompanyData.STATE_GETTED;
            if (!holds) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Grants each row {code, id, count} by its code (the codes CompanyData's reward texts name)
    /// and returns a dialog telling the rewards, or null when no row ran. Unknown codes are skipped.
    /// </summary>
    public form.SubForm ExecuteScript(int[][] script, bool flag, object a, object b, int n) {
        string text = "";
        foreach (int[] scr in script) {
            int id = scr.Length > 1 ? scr[1] : 0;
            string name;
            string explain = "が手に入る！";
            switch (scr[0]) {
            case 10:
                haveChipModels_[id]++;
                chipModels_[id].new_ = true;
                name = chipModels_[id].name_;
                break;
            case 19:
            case 20:
                equips_.AddElement(new Equip(equipData_[id]));
                name = equipData_[id].name_;
                break;
            case 9:
                itemData_[id].num_ += scr.Length > 2 ? scr[2] : 1;
                name = itemData_[id].name_;
                break;
            case 11:
                SetFindItem(id, true);
                name = itemData_[id].name_;
                explain = "が販売開始！";
                break;
            case 13:
                save_.ints[SAVE_MAP_GROW]++;
                name = Language.LT("マップの拡張");
                explain = "が広がる！";
                break;
            case 41:
                kichiEquipData_[id].state_ = RowData.STATE_GETTED;
                name = kichiEquipData_[id].GetName();
                break;
            default:
                continue;
            }
            text += (text.Length == 0 ? "" : "\n") + name + Language.LT(explain);
        }
        return text.Length == 0 ? null : form.SubForm.MakeDialog(text);
    }
}

}
