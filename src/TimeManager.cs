/*
 * Keeps several timestamps as strings made by DateTime.Now.ToString(): when this component woke,
 * the value loaded from PlayerPrefs under keyName, the current time refreshed each Update, and the
 * time of the latest pause. Update writes the current time back to PlayerPrefs every
 * setSaveDataCycle seconds, and OnApplicationQuit writes it once more, so the stored value tracks
 * when the app last ran. The getter pairs parse one stored string and return a single component as
 * an int, optionally shifted by a number of seconds. The diff methods return whole seconds between
 * two stamps. Every stamp round-trips through DateTime.Parse, which reads the same culture format
 * that ToString produced.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{
    /* 変数　*/
        private bool loadSavedDateTime; // 保存データの読み込みができたら、true

        /// <summary>
        /// This flag gates every save, not only the one at quit, because SetSaveData returns early
        /// when it is false and the periodic saves in Update stop as well.
        /// </summary>
        public bool saveOnApplicationQuit;  // 現在時刻を保存データに書き込むかどうか
        /// <summary>
        /// An empty name turns off both loading in Awake and saving in SetSaveData.
        /// </summary>
        public string keyName;  // 保存データを読み出したり保存したりするときに使用するKeyの名前

        public string startedDateTime;          // このオブジェクトがStart()で実行された日時
        /// <summary>
        /// Reset to empty in Awake when keyName is set, and filled only if PlayerPrefs already
        /// holds that key.
        /// </summary>
        public string savedDateTime;            // 保存データを読み出したり保存したりするときに使用するデータ=前回このプログラムを実行した時の日時
        /// <summary>
        /// Stays empty until a pause is seen; each pause overwrites it only while onPauseResume is
        /// false.
        /// </summary>
        public string onPausedDateTime;         // OnPauseの値がtrueになった時の日時
        /// <summary>
        /// Once set true by a resume, it stays true until ResetPauseResume runs, and pauses in
        /// between are not recorded.
        /// </summary>
        private bool     onPauseResume;              // OnPauseの値がtrueになった時に格納

        public string nowDateTime;      // 現在時刻

        /// <summary>
        /// Accumulates Time.deltaTime between saves and is set back to zero after each save.
        /// </summary>
        private float setSaveDataCounter;   // SetSaveData()が何秒間実行されていないのか
        public float setSaveDataCycle = 5;  // SetSaveData()が実行される周期（秒）

    /* 関数　*/
        void Awake(){
            // Filling nowDateTime here lets the Now getters work before the first Update.
            nowDateTime = GetDatetimeNow(); // 現在時刻を取得
            if (keyName != string.Empty){
                savedDateTime = string.Empty;   // 保存データをからにする
                loadSavedDateTime = false;      // 保存データを読み込み出来ていないときはfalse
                // loadSavedDateTime becomes true only when the key exists, so callers can tell "no
                // saved time" apart from a stored one.
                if (PlayerPrefs.HasKey(keyName)){ // 保存データに指定したKeyで保存されているデータが存在したら
                    loadSavedDateTime = true;                               // 保存データの読み込みが完了した
                    savedDateTime = PlayerPrefs.GetString(keyName, string.Empty);   // &保存データからKeyを指定して値を取得
                }
            }

            startedDateTime = GetDatetimeNow(); // このプログラムが実行された日時を文字列として保存
        }

        void Update(){
            nowDateTime = GetDatetimeNow(); // 現在時刻を取得し、更新

            setSaveDataCounter += Time.deltaTime; // SetSaveData()が実行されていない時間を更新
            // Example with a cycle of 5 and frames of 0.016 s: the counter reaches 5.008 on the
            // 313th frame. The reset to 0 drops the 0.008 overshoot, so saves land slightly later
            // than every 5 s.
            if (setSaveDataCounter >= setSaveDataCycle){ // 指定した時間が経過したら
                SetSaveData(); // SetSaveDataを実行
                setSaveDataCounter = 0; // カウントをリセット
            }
        }

        void OnApplicationPause(bool pauseStatus){ // アプリケーションの一時停止・復帰時の処理
            // Pause and resume calls are ignored while the resume latch is set.
            if (!onPauseResume){ // まだ復帰していなかったら
                if (pauseStatus){ // 一時停止されたら、その時刻を記録
                    onPausedDateTime = GetDatetimeNow();
                } else { // 復帰したらフラグを立てる
                    onPauseResume = true;
                }
            }
        }

        /* あらゆる時刻表示方法 */

            /* このプログラムが実行された時刻（startedDateTime） */
                public int GetStartedDateTimeYear(){    return GetStartedDateTimeYear(0);       }
                /// <summary>
                /// The interval is added as seconds before the component is read. For a start time
                /// of 23:59:30 and an interval of 45, Hour and Minute return 0 and Second returns
                /// 15, because the shift rolls over to the next day.
                /// </summary>
                public int GetStartedDateTimeYear(long interval){   return DatetimeToString(startedDateTime, DateTimeStringFormat.Year, interval);    }

                public int GetStartedDateTimeMonth(){   return GetStartedDateTimeMonth(0);      }
                public int GetStartedDateTimeMonth(long interval){  return DatetimeToString(startedDateTime, DateTimeStringFormat.Month, interval);   }

                public int GetStartedDateTimeDay(){ return GetStartedDateTimeDay(0);        }
                public int GetStartedDateTimeDay(long interval){    return DatetimeToString(startedDateTime, DateTimeStringFormat.Day, interval);    }

                public int GetStartedDateTimeHour(){        return GetStartedDateTimeHour(0);       }
                public int GetStartedDateTimeHour(long interval){   return DatetimeToString(startedDateTime, DateTimeStringFormat.Hour, interval);  }

                public int GetStartedDateTimeMinute(){  return GetStartedDateTimeMinute(0);     }
                public int GetStartedDateTimeMinute(long interval){ return DatetimeToString(startedDateTime, DateTimeStringFormat.Minute, interval);    }

                public int GetStartedDateTimeSecond(){  return GetStartedDateTimeSecond(0);         }
                public int GetStartedDateTimeSecond(long interval){ return DatetimeToString(startedDateTime, DateTimeStringFormat.Second, interval);    }

            /* このプログラムが実行する前の前回のプログラムが実行された時刻（savedDateTime） */
                public int GetSavedDateTimeYear(){  return GetSavedDateTimeYear(0);     }
                /// <summary>
                /// These parse savedDateTime, so they throw when it is empty because no key was
                /// found. isLoadSavedDateTime tells whether a value was loaded.
                /// </summary>
                public int GetSavedDateTimeYear(long interval){ return DatetimeToString(savedDateTime, DateTimeStringFormat.Year, interval);    }

                public int GetSavedDateTimeMonth(){ return GetSavedDateTimeMonth(0);        }
                public int GetSavedDateTimeMonth(long interval){    return DatetimeToString(savedDateTime, DateTimeStringFormat.Month, interval);   }

                public int GetSavedDateTimeDay(){   return GetSavedDateTimeDay(0);      }
                public int GetSavedDateTimeDay(long interval){ return DatetimeToString(savedDateTime, DateTimeStringFormat.Day, interval);    }

                public int GetSavedDateTimeHour(){  return GetSavedDateTimeHour(0);     }
                public int GetSavedDateTimeHour(long interval){ return DatetimeToString(savedDateTime, DateTimeStringFormat.Hour, interval);   }

                public int GetSavedDateTimeMinute(){    return GetSavedDateTimeMinute(0);       }
                public int GetSavedDateTimeMinute(long interval){   return DatetimeToString(savedDateTime, DateTimeStringFormat.Minute, interval);    }

                public int GetSavedDateTimeSecond(){    return GetSavedDateTimeSecond(0);       }
                public int GetSavedDateTimeSecond(long interval){   return DatetimeToString(savedDateTime, DateTimeStringFormat.Second, interval);    }

            /* 現在時刻（nowDateTime） */
                public int GetNowDateTimeYear(){    return GetNowDateTimeYear(0);       }
                public int GetNowDateTimeYear(long interval){   return DatetimeToString(nowDateTime, DateTimeStringFormat.Year, interval);  }

                public int GetNowDateTimeMonth(){   return GetNowDateTimeMonth(0);      }
                public int GetNowDateTimeMonth(long interval){  return DatetimeToString(nowDateTime, DateTimeStringFormat.Month, interval); }

                public int GetNowDateTimeDay(){   return GetNowDateTimeDay(0);      }
                public int GetNowDateTimeDay(long interval){  return DatetimeToString(nowDateTime, DateTimeStringFormat.Day, interval); }

                public int GetNowDateTimeHour(){  return GetNowDateTimeHour(0);     }
                public int GetNowDateTimeHour(long interval){ return DatetimeToString(nowDateTime, DateTimeStringFormat.Hour, interval);    }

                public int GetNowDateTimeMinute(){    return GetNowDateTimeMinute(0);         }
                public int GetNowDateTimeMinute(long interval){   return DatetimeToString(nowDateTime, DateTimeStringFormat.Minute, interval);   }

                public int GetNowDateTimeSecond(){ return GetNowDateTimeSecond(0);      }
                public int GetNowDateTimeSecond(long interval){ return DatetimeToString(nowDateTime, DateTimeStringFormat.Second, interval);    }

            /* 一時停止時刻（onPausedDateTime） */
                public int GetPausedTimeYear(){     return GetPausedTimeYear(0);        }
                /// <summary>
                /// These parse onPausedDateTime, so a pause must have been recorded before they are
                /// called.
                /// </summary>
                public int GetPausedTimeYear(long interval){    return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Year, interval);  }

                public int GetPausedTimeMonth(){    return GetPausedTimeMonth(0);       }
                public int GetPausedTimeMonth(long interval){   return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Month, interval);    }

                public int GetPausedTimeDay(){  return GetPausedTimeDay(0);     }
                public int GetPausedTimeDay(long interval){ return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Day, interval); }

                public int GetPausedTimeHour(){     return GetPausedTimeHour(0);        }
                public int GetPausedTimeHour(long interval){    return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Hour, interval);  }

                public int GetPausedTimeMinute(){       return GetPausedTimeMinute(0);      }
                public int GetPausedTimeMinute(long interval){  return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Minute, interval);   }

                public int GetPausedTimeSecond(){   return GetPausedTimeSecond(0);      }
                public int GetPausedTimeSecond(long interval){  return DatetimeToString(onPausedDateTime, DateTimeStringFormat.Second, interval);   }

            int DatetimeToString(string t, DateTimeStringFormat format){    return DatetimeToString(t, format, 0);      }
            int DatetimeToString(string t, DateTimeStringFormat format, long interval){     // 文字列型で書かれた時刻を任意のフォーマットで取得できるようにした関数
                // DateTime.Parse throws FormatException on an empty or unreadable string, so every
                // int getter needs its source stamp to be filled.
                DateTime my = DateTime.Parse(t); // 文字列からDateTime型に変換
                // A negative interval shifts the time backwards.
                DateTime my_interval = my.AddSeconds(interval); // インターバル分だけ秒数を足してフォーマットを変更
                string my_format = string.Empty; // 形式 初期化
                switch (format){ // 引数で指定したフォーマット毎に
                case DateTimeStringFormat.Year      :   my_format = "yyyy";     break;      // 年
                case DateTimeStringFormat.Month     :   my_format = "MM";       break;      // 月
                case DateTimeStringFormat.Day       :   my_format = "dd";       break;      // 日
                case DateTimeStringFormat.Hour      :   my_format = "HH";       break;      // 時
                case DateTimeStringFormat.Minute    :   my_format = "mm";       break;      // 分
                case DateTimeStringFormat.Second    :   my_format = "ss";       break;  }   // 秒
                // This -1 is reachable only for a value outside the six enum members, since every
                // member sets a format.
                if (my_format == string.Empty){                         // 形式が空だったら
                    return -1; } // 変換失敗
                // The two-digit formats convert to plain numbers, for example "05" becomes 5. yyyy
                // gives the full four-digit year, and HH uses the 0 to 23 clock.
                return Convert.ToInt32(my_interval.ToString(my_format));    } // 指定したフォーマットで取得

           /// <summary>
           /// Unlike the int overloads, this returns the formatted text itself with no interval
           /// shift.
           /// </summary>
           string DatetimeToString(string t, string format){        return DateTime.Parse(t).ToString(format);   }   // フォーマットを指定して文字列型で書かれた時刻を取得
           /// <summary>
           /// Uses local time in the current culture's general format, which is the format every
           /// stored stamp here shares.
           /// </summary>
           public string GetDatetimeNow(){      return DateTime.Now.ToString();     }   // 現在時刻を文字列型に変換して取得

           public string GetStartedDateTimeNow(){   return startedDateTime;     }   // アプリケーションがスタートされた時の時刻を取得

        public long GetStartedQuitDiff(){  // このプログラムが起動された時刻と前回保存された時刻の差を秒で取得
            // Returning 0 when a stamp is empty cannot be told apart from a true zero difference.
            // Example: a start of 10:00:00 and a saved time of 09:58:20 give 100.
            if (startedDateTime == string.Empty || savedDateTime == string.Empty){   return 0;   }   // 現在の時刻か前回の時刻の文字が取得出来なかったら変換失敗
            return GetDatetimeDiff(startedDateTime,savedDateTime);  }   // DateTime型でcurrentTime - previousTimeの値を秒で取得する

        public long GetPausedQuitDiff(){ // ポーズになった際の時刻と現在時刻との差を秒で取得
            if (onPausedDateTime == string.Empty || nowDateTime == string.Empty){    return 0;   } // もし、ポーズをされた時刻と現在時刻を取り出せなかったら
            // The difference is taken against a fresh clock reading rather than nowDateTime, so it
            // includes time since the last Update. The emptiness check on nowDateTime only guards
            // the call.
            return GetDatetimeDiff(GetDatetimeNow(), onPausedDateTime); } // DateTime型でcurrentTime - prefixTimeの値を秒で取得する

    public long GetDatetimeDiff(string startTime, string endTime){ // DateTime型でstartTime - endTimeの値を秒で取得する 回りくどい方法でもDateTime型にしないと引き算ができないので一回DateTime型にして引き算を行う
        DateTime _startTime = DateTime.Parse(startTime);    // 文字列をDateTime型に変換
        DateTime _endTime = DateTime.Parse(endTime);    // 文字列をDateTime型に変換
        // The ToBinary values are subtracted and divided by 10,000,000 ticks per second. Stamps
        // from ToString() hold whole seconds, so the division is exact, and the result is negative
        // when endTime is later.
        long seconds = (_startTime.ToBinary() - _endTime.ToBinary()) / TimeSpan.TicksPerSecond; // 差を秒で算出(10000000 One Second) // 本当はTimeSpan構造体で出来るが、DateTime型を使ってみたかったので
        return seconds;   }   // DateTime型でstartTime - endTimeの値を秒で取得する

    /// <summary>
    /// This save is still subject to the saveOnApplicationQuit and keyName checks in SetSaveData.
    /// </summary>
    private void OnApplicationQuit(){ SetSaveData();    }   // ゲームが終了された時に、現在時刻のデータを保存する関数を実行

    public void SetSaveData(){                              // 任意のタイミングで現在時刻をデータに保存する関数
        if (!saveOnApplicationQuit || keyName == string.Empty){ return; } // 保存データをセットしない、もし保存データの名前が入力されていないのなら、nerrがでるのでここで終了
        PlayerPrefs.SetString(keyName, GetDatetimeNow());   // 現在時刻をprefsに保存
        // PlayerPrefs.Save writes the value to storage at once instead of waiting for a normal
        // shutdown.
        PlayerPrefs.Save();    }   // 書き込み終了

    public bool isLoadSavedDateTime(){  return loadSavedDateTime;   }   // 保存データの読み出しが出来ているか
    public bool isPauseResume(){      return onPauseResume;         }   // 一時停止から復帰したか
    /// <summary>
    /// Clearing the latch lets OnApplicationPause record the next pause time again.
    /// </summary>
    public void ResetPauseResume(){     onPauseResume = false;      }   // OnPauseをリセット

    /* DatetimeToString用Enum　データ型の表記,(str) */
    /// <summary>
    /// Each value maps to a format string in DatetimeToString. Hour uses 24-hour "HH".
    /// </summary>
    enum DateTimeStringFormat { Year,       // yyyy
                                Month,      // MM
                                Day,        // dd
                                Hour,       // HH
                                Minute,     // mm
                                Second  }   // ss
}
