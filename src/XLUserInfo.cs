/*
 * Static accessors for saved player values, each mapped to a string key in the save data that
 * PELROBEXUserInfo holds as a JsonData object. Getters that find a key missing often write a
 * default first, so later reads and the setters see that entry. Several keys carry today's short
 * date, which gives per-day counters that start over on a new day. Multi-value entries are stored
 * as one '@'-separated string and rebuilt whole on each write, and the low-level get and save
 * methods at the end only forward to PELROBEXUserInfo.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class XLUserInfo
{
    public static int GetGoldCount()
    {
        // Returns a fixed 100 without reading the save data.
        return 100;
    }
    public static int GetGeemCount()
    { 
        // Passes 100 as the default for when GeemCount is missing.
        return getInt("GeemCount", 100);
    }

    public static void SetGeemCount(int newValue)
    {
        saveInt("GeemCount", newValue);
    }

    public static void IncreaseGeemCount(int value)
    {
        // Reads, adds and writes back, so a negative value lowers the count: 100 plus -30 stores
        // 70.
        var count = GetGeemCount();
        int newValue = count + value;
        SetGeemCount(newValue);
    }




    //心心数量
    public static int GetXinXinCount()
    {
        return getInt("XinXinCount");
    }

    public static void SetXinXinCount(int newValue)
    {
        saveInt("XinXinCount", newValue);
    }

    public static void IncreaseXinXinCount(int value)
    {
        var count = GetXinXinCount();
        int newValue = count + value;
        SetXinXinCount(newValue);
    }




    /// <summary>
    /// 删除一个key的数据（暂时没用过）
    /// </summary>
    public static void DeleteKey(string key)
    {
        ((IDictionary)getJsonData_CunDang()).Remove(key);
    }


    /// <summary>
    /// 删除所有数据
    /// </summary>
    public static void DeleteAll()
    {
        ((IDictionary)getJsonData_CunDang()).Clear();
    }


    public static bool getRemaindOfThirtyMinutes()
    {
        // ToShortDateString follows the current culture, so the date part of the key depends on
        // device settings. A day with no saved value returns true.
        var nowDate = System.DateTime.Now.ToShortDateString();
        string result = "RemaindOfThirtyMinutes" + nowDate;
        if (!containsKey(result))
        {
            return true;
        }

        return getBool(result);
    }

    public static void setRemaindOfThirtyMinutes(bool value)
    {
        var nowDate = System.DateTime.Now.ToShortDateString();
        saveBool("RemaindOfThirtyMinutes" + nowDate, value);
    }


    public static int getRenWuState(int renWuIndex)
    {
        // A missing task state is saved as 0 before it is read, so the entry exists afterwards.
        string resultKey = "renWuState" + renWuIndex.ToString();
        if (!containsKey(resultKey))
        {
            saveInt(resultKey, 0);
        }
        return getInt(resultKey);
    }

    public static void setRenWuState(int renWuIndex, int value)
    {
        saveInt("renWuState"+ renWuIndex.ToString(), value);
    }


    public static int getPaiHangFen()
    {
        return getInt("paiHangFen");
    }

    public static void setPaiHangFen(int value)
    {
        saveInt("paiHangFen", value);
    }



    public static void saveZuiJinShouYi(int value)
    {
        saveInt("zuiJinShouYi", value);
    }
    public static int getZuiJinShouYi()
    {
        return getInt("zuiJinShouYi");
    }


    public static void setLiXianShouYiCount(int boxIndex, int yuanBaoShuLiang)
    {
        string resultKey = "liXianShouYi";
        if (!containsKey(resultKey))
        {
            // The entry holds three slots, created as "0@0@0", and boxIndex must be 0 to 2 or the
            // array index throws. Setting box 1 to 5 turns "0@0@0" into "0@5@0".
            saveString(resultKey, "0@0@0");
        }
        string savedString = getString(resultKey);
        
        string[] array = savedString.Split('@');

        array[boxIndex] = yuanBaoShuLiang.ToString();

        // Only the first three fields are written back, so the string keeps exactly three slots.
        string stringNew = array[0] + "@" + array[1] + "@" + array[2];

        saveString(resultKey, stringNew);

     
    }


    public static int getLiXianShouYiCount(int boxIndex)
    {

        string resultKey = "liXianShouYi";
        if (!containsKey(resultKey))
        {
            saveString(resultKey, "0@0@0");
        }
        string savedString = getString(resultKey);
        string[] arraySplit = savedString.Split('@');

        // int.Parse throws if the slot does not hold a whole number.
        int value = int.Parse(arraySplit[boxIndex]);
        return value;



    }





    public static System.TimeSpan getLastUpdateFanPaiTimeInterval()
    {

        var now = System.DateTime.Now;// 今天

        var date = getLastUpdateFanPaiTime();//上次的时间




        // The stored time has minute precision, so the interval includes the seconds since that
        // minute began. On the first call the time is saved as now, which gives an interval under
        // one minute.
        return  now - date;
    }

    public static void saveFanPaiUpdateTime()
    {
        string resultKey = "fanPaiUpdateTime";
        var now = System.DateTime.Now;

        int year = now.Year;
        int month = now.Month;
        int day = now.Day;
        int hour = now.Hour;
        int minute = now.Minute;
        

        // Fields are joined with '-' and have no zero padding, so 9 o'clock and 5 minutes give
        // hour and minute parts "9" and "5".
        string stringNew = year + "-" + month + "-" + day + "-" + hour + "-" + minute;


        saveString(resultKey, stringNew);
    }

    public static System.DateTime getLastUpdateFanPaiTime()
    {
        string resultKey = "fanPaiUpdateTime";

        if (!containsKey(resultKey))
        {
            saveFanPaiUpdateTime();
            
        }
        string value = getString(resultKey);
        string[] array = value.Split('-');
        // Parsing expects exactly the five fields that saveFanPaiUpdateTime writes, and seconds
        // are set to 0.
        int year = int.Parse( array[0] );
        int month = int.Parse(array[1]);

        int day = int.Parse(array[2]);
        int hour = int.Parse(array[3]);
        int minute = int.Parse(array[4]);

        return new System.DateTime(year,month,day,hour,minute,0);
    }


    public static bool HasKey(string key)
    {
        return containsKey(key);
    }

    public static bool containsKey(string key)
    {
        

        // The JsonData is cast to IDictionary so that the presence of a key can be checked without
        // reading its value.
        if (((IDictionary)getJsonData_CunDang()).Contains(key))
        {
            return true;
        }
        return false;
    }


    public static int getAddFlopTimesRemainTime()
    {
        string resultKey = "remainFlopsTime";
        if (!((IDictionary)getJsonData_CunDang()).Contains(resultKey))
        {
            // Stores -1 when the entry is missing.
            saveInt(resultKey, -1);
        }
        return getInt(resultKey);
    }

    public static void setAddFlopTimesRemainTime(int value)
    {
        saveInt("remainFlopsTime", value);
    }


    public static int getShenFanPaiCiShu()
    {
       


        // This key is shared with setShengYuFanPaiCiShu even though the method names differ. A
        // missing entry starts at 5.
        string resultKey = "remainFlopsTimes";
        if (!((IDictionary)getJsonData_CunDang()).Contains(resultKey))
        {
            saveInt(resultKey, 5);
        }
        return getInt(resultKey);

        
    }

    public static void setShengYuFanPaiCiShu(int value)
    {
        saveInt("remainFlopsTimes", value);
    }



    public static int getScore()
    {
        return getInt("pScore");
    }

    public static void setScore(int value)
    {
        saveInt("pScore", value);
    }



    /// <summary>
    /// 剩余购买次数
    /// </summary>
    public static int getShenYuGouMaiCiShu()
    {

        var nowDate = System.DateTime.Now.ToShortDateString();

        // The date suffix gives each day its own counter, which starts at 30 on the first read.
        // Keys for earlier days stay in the save data.
        string resultKey = "remainPurchases_" + nowDate;


        if (!((IDictionary)getJsonData_CunDang()).Contains(resultKey))
        {
            Debug.LogError("没有今天的购买次数存档");
            saveInt(resultKey, 30);
        }
        return getInt(resultKey);
    }


    public static int getXianGouWithBoxIndex(int index)
    {


        var nowDate = System.DateTime.Now.ToShortDateString();

        string resultKey = "gouMaiXianZhi_" + nowDate;

        string savedString;



        if (!((IDictionary)getJsonData_CunDang()).Contains(resultKey))
        {
            // Holds seven per-box limits, each starting at 30 for the day, so index must be 0 to
            // 6.
            string stringNew = "30@30@30@30@30@30@30";
            saveString(resultKey, stringNew);
        }

        savedString = getString(resultKey);






        string[] array = savedString.Split('@');

        Debug.LogError("gouMaiXianZhi - " + savedString + "   index = " + index);
        return int.Parse(array[index]);

    }

    public static void setGouMaiXianZhiWithIndex(int index,int value)
    {
        // Each call computes the date itself, so a getter and this setter called on either side of
        // midnight work on different day keys.
        var nowDate = System.DateTime.Now.ToShortDateString();

        string resultKey = "gouMaiXianZhi_" + nowDate;

        string savedString;


       

        if (!((IDictionary)getJsonData_CunDang()).Contains(resultKey))
        {
            string stringNew = "30@30@30@30@30@30@30";
            saveString(resultKey, stringNew);
        }

        savedString = getString(resultKey);






        string[] array = savedString.Split('@');

        array[index] = value.ToString();



        // The seven slots are rebuilt in order: index 2 with value 29 turns the default string
        // into "30@30@29@30@30@30@30".
        string result = array[0] + "@" + array[1] + "@" + array[2] + "@" + array[3] + "@" + array[4] + "@" + array[5] + "@" + array[6];

        saveString(resultKey, result);
       
    }

    public static void setShengYuGouMaiCiShu(int value)
    {
        var nowDate = System.DateTime.Now.ToShortDateString();

        // Writes under today's key, the same one that getShenYuGouMaiCiShu reads.
        saveInt("remainPurchases_"+nowDate, value);
    }





    /// <summary>
    /// 取得JSON数据对象
    /// </summary>
    public static JsonData getJsonData_CunDang()
    {
        // containsKey, DeleteKey, DeleteAll and the default checks act directly on the object
        // returned here.
        return PELROBEXUserInfo.getJsonData_CunDang();
    }






    /// <summary>
    /// 保存Json数据到本地
    /// </summary>
    public static void saveJsonData()
    {
        PELROBEXUserInfo.saveJsonData();
    }






    /// <summary>
    /// 保存一个bool变量。 
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="value">键值</param>
    public static void saveBool(string key, bool value)
    {
        PELROBEXUserInfo.saveBool(key,value);
    }

    /// <summary>
    /// 读取一个bool变量。
    /// </summary>
    /// <param name="key">键名</param>
    public static bool getBool(string key)
    {
        return PELROBEXUserInfo.getBool(key);
    }

	public static int getInt (string key, int defaul)
	{
		// Forwards to PELROBEXUserInfo with the given default for a missing key.
		return PELROBEXUserInfo.getInt (key, defaul);
	}

	public static int getInt (string key)
	{
		return PELROBEXUserInfo.getInt (key);
	}


    /// <summary>
    /// 通过key获取 float 数据，如果没有相关数据则返回 0
    /// </summary>

    public static float getFloat(string key, float defaultValue = 0)
    {
        return PELROBEXUserInfo.getFloat(key, defaultValue);
    }

 

    public static string getString(string key, string defaultValue = null)
    {
        return PELROBEXUserInfo.getString(key, defaultValue);
    }


    /// <summary>
    /// 通过key设置 int 值
    /// </summary>

    public static void saveInt(string key, int value)
    {
		PELROBEXUserInfo.saveInt (key, value);
    }



    /// <summary>
    /// 通过key设置 float 值
    /// </summary>

    public static void saveFloat(string key, float value)
    {
        PELROBEXUserInfo.saveFloat(key, value);
    }



    /// <summary>
    /// 通过key设置 string 值
    /// </summary>

    public static void saveString(string key, string value)
    {
        PELROBEXUserInfo.saveString(key, value);
    }

}
