using UnityEngine;
using System;
using System.Reflection;
namespace MyLibrary {
    /// <summary>
    /// All helpers here are static. Deriving from MonoBehaviour lets them call Instantiate without
    /// the UnityEngine.Object prefix.
    /// </summary>
    public class MyMethod : MonoBehaviour {
        /// <summary>
        /// 四捨五入と切り捨て
        /// </summary>
        /// <param name="dValue">対象の値</param>
        /// <param name="iDigits">残す小数点以下の桁数</param>
        /// <returns>切捨て・四捨五入した値</returns>
        public static double ToHalfAdjust(double dValue, int iDigits)
        {
            // Rounds half away from zero at iDigits decimals. A negative iDigits rounds to tens,
            // hundreds and so on.
            double dCoef = System.Math.Pow(10, iDigits);
            // With iDigits 1, 1.25 gives 12.5 + 0.5 = 13, floored to 1.3. -1.25 gives -12.5 - 0.5
            // = -13, ceiled to -1.3. Zero takes the second branch and stays zero.
            return dValue > 0 ? System.Math.Floor((dValue * dCoef) + 0.5) / dCoef : System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
        }
        /// <summary>
        /// オブジェクト複製 ※親子関係付き   スケールと位置を指定
        /// </summary>
        /// <param name="goInstObj"> 生成するオブジェクト </param>
        /// <param name="ParentTransform"> 生成する親オブジェクト </param>
        /// <param name="v3Scale"> スケール </param>
        /// <param name="v3Pos"> 位置 </param>
        public static void _ObjectInstanceStart(GameObject goInstObj, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos)
        {
            // The clone is reparented but not returned, so the caller keeps no reference to it.
            // Use the _ObjectInstanceStartRetrun overloads when the object must be destroyed
            // later.
            GameObject _obj = Instantiate(goInstObj) as GameObject;
            // Assigning transform.parent keeps the world pose. For that reason setParrent writes
            // scale and position after reparenting, which makes them local to the new parent.
            setParrent(ref _obj, ref ParentTransform, v3Scale, v3Pos);
            _obj = null;
        }
        /// <summary>
        /// オブジェクト複製 ※親子関係付き   スケールは1、位置は原点
        /// </summary>
        /// <param name="goInstObj"> 生成するオブジェクト </param>
        /// <param name="ParentTransform"> 生成する親オブジェクト </param>
        public static void _ObjectInstanceStart(GameObject goInstObj, Transform ParentTransform)
        {
            GameObject _obj = Instantiate(goInstObj) as GameObject;
            // Scale one and local position zero place the clone exactly on its parent.
            setParrent(ref _obj, ref ParentTransform, Vector3.one, Vector3.zero);
            _obj = null;
        }
        /// <summary>
        /// オブジェクト複製  戻り値返し ※親子関係付き スケールと位置を指定
        /// </summary>
        /// <param name="goInstObj"> 生成するオブジェクト </param>
        /// <param name="ParentTransform"> 生成する親オブジェクト </param>
        /// <param name="v3Scale"> スケール </param>
        /// <param name="v3Pos"> 位置 </param>
        /// <returns> 生成戻り値 GameObject</returns>
        public static GameObject _ObjectInstanceStartRetrun(GameObject goInstObj, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos)
        {
            GameObject _obj = Instantiate(goInstObj) as GameObject;
            setParrent(ref _obj, ref ParentTransform, v3Scale, v3Pos);
            // The caller owns the returned clone and must destroy it when done.
            return _obj;
        }
        /// <summary>
        /// オブジェクト複製  戻り値返し ※親子関係付き スケールは1、位置は原点
        /// </summary>
        /// <param name="goInstObj"> 生成するオブジェクト </param>
        /// <param name="ParentTransform"> 生成する親オブジェクト </param>
        /// <returns> 生成戻り値 GameObject</returns>
        public static GameObject _ObjectInstanceStartRetrun(GameObject goInstObj, Transform ParentTransform)
        {
            GameObject _obj = Instantiate(goInstObj) as GameObject;
            setParrent(ref _obj, ref ParentTransform, Vector3.one, Vector3.zero);
            return _obj;
        }
        /// <summary>
        /// Resources以下のファイルパスの確認
        /// </summary>
        /// <param name="ResLoadPath">セットするファイルパス</param>
        /// <returns>確認結果（常にTrue）</returns>
        private static bool Check_ResourcesFilePath(string ResLoadPath)
        {
            return true;
        }
        /// <summary> オブジェクト複製 ※親子関係付き   スケールと位置を指定 </summary>
        /// <param name="ResLoadName">生成するリソース名</param>
        /// <param name="ParentTransform">生成する親オブジェクト</param>
        /// <param name="v3Scale">スケール</param>
        /// <param name="v3Pos">位置</param>
        public static void _ObjectInstanceStart(string ResLoadName, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos)
        {
            if (!Check_ResourcesFilePath(ResLoadName)) return;
            // ResLoadName is a path under a Resources folder, without the file extension. If
            // nothing is found there, Resources.Load returns null and Instantiate throws.
            GameObject _obj = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref _obj, ref ParentTransform, v3Scale, v3Pos);
            _obj = null;
        }
        /// <summary> オブジェクト複製 ※親子関係付き   スケールは1、位置は原点 </summary>
        /// <param name="ResLoadName">生成するリソース名</param>
        /// <param name="ParentTransform">生成する親オブジェクト</param>
        public static void _ObjectInstanceStart(string ResLoadName, Transform ParentTransform)
        {
            if (!Check_ResourcesFilePath(ResLoadName)) return;
            GameObject _obj = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref _obj, ref ParentTransform, Vector3.one, Vector3.zero);
            _obj = null;
        }
        /// <summary> オブジェクト複製  戻り値返し ※親子関係付き スケールと位置を指定 </summary>
        /// <param name="ResLoadName">生成するリソース名</param>
        /// <param name="ParentTransform">生成する親オブジェクト</param>
        /// <param name="v3Scale">スケール</param>
        /// <param name="v3Pos">位置</param>
        public static GameObject _ObjectInstanceStartRetrun(string ResLoadName, Transform ParentTransform, Vector3 v3Scale, Vector3 v3Pos)
        {
            if (!Check_ResourcesFilePath(ResLoadName)) return null;
            GameObject _obj = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref _obj, ref ParentTransform, v3Scale, v3Pos);
            return _obj;
        }
        /// <summary> オブジェクト複製  戻り値返し ※親子関係付き スケールは1、位置は原点 </summary>
        /// <param name="ResLoadName">生成するリソース名</param>
        /// <param name="ParentTransform">生成する親オブジェクト</param>
        public static GameObject _ObjectInstanceStartRetrun(string ResLoadName, Transform ParentTransform)
        {
            if (!Check_ResourcesFilePath(ResLoadName)) return null;
            GameObject _obj = Instantiate(Resources.Load(ResLoadName)) as GameObject;
            setParrent(ref _obj, ref ParentTransform, Vector3.one, Vector3.zero);
            return _obj;
        }
        /// <summary>オーディオファイルの読み込み （マネージャー　サウンドクラス専用）</summary>
        /// <param name="AudioName">取得するファイル名</param>
        /// <returns>取得したファイル</returns>
        public static AudioClip _AudioClipLoadRetrun(string AudioName)
        {
            // AudioName is resolved under Audio inside a Resources folder. A missing clip, or an
            // asset of another type, yields null rather than an exception.
            return Resources.Load("Audio/" + AudioName) as AudioClip;
        }
        /// <summary>
        /// 子オブジェクトを引数の親にセット
        /// </summary>
        /// <param name="goChild">子オブジェクト</param>
        /// <param name="goParrent">親オブジェクト</param>
        /// <param name="v3Scale">スケール</param>
        /// <param name="v3Pos">位置</param>
        public static void setParrent(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos)
        {
            //  親オブジェクトの子に変更
            goChild.transform.parent = goParrent.transform;
            //　スケールを指定値に再指定
            goChild.transform.localScale = v3Scale;
            //　位置を指定値に再指定
            goChild.transform.localPosition = v3Pos;
        }
        /// <summary>
        /// 子オブジェクトを引数の親にセット
        /// </summary>
        /// <param name="goChild">子オブジェクト</param>
        /// <param name="TfParrent">親</param>
        /// <param name="v3Scale">スケール</param>
        /// <param name="v3Pos">位置</param>
        public static void setParrent(ref GameObject goChild, ref Transform TfParrent, Vector3 v3Scale, Vector3 v3Pos)
        {
            //  親オブジェクトの子に変更
            goChild.transform.parent = TfParrent;
            //　スケールを指定値に再指定
            goChild.transform.localScale = v3Scale;
            //　位置を指定値に再指定
            goChild.transform.localPosition = v3Pos;
        }
        /// <summary>
        /// NGUIのDepth指定
        /// </summary>
        /// <param name="goObject">対象のオブジェクト</param>
        /// <param name="intDepth">指定Depth</param>
        public static void _setDepth(ref GameObject goObject, int intDepth)
        {
            // Only a UISprite receives the depth. Objects whose widget is a label or a texture are
            // left unchanged.
            if (null == goObject.GetComponent<UISprite>()) { }
            else
            {
                goObject.GetComponent<UISprite>().depth = intDepth;
            }
        }
        /// <summary>
        /// GameButtonManager に値のセット
        /// </summary>
        /// <param name="goTargetObj">対象のオブジェクト</param>
        /// <param name="strFuncName">関数名</param>
        /// <param name="strArgument">文字列引数</param>
        /// <param name="intArgument">数値引数</param>
        /// <param name="arrFlg">配列フラグ</param>
        public static void _setGbm(ref GameObject goTargetObj
            , string strFuncName, string strArgument = "", int intArgument = 0, bool arrFlg = false, bool DoNotUseflags = false)
        {
            // Only a null name returns early. The target must carry a GameButtonManager, because
            // its fields are written without a check.
            if (null == strFuncName) return;
            GameButtonManager _gbManager = goTargetObj.GetComponent<GameButtonManager>();
            _gbManager.functionName = strFuncName;
            _gbManager.strArgument = strArgument;
            _gbManager.intArgument = intArgument;
            _gbManager.arrFlg = arrFlg;
            _gbManager = null;
        }
        /// <summary>
        /// InstantiateObjectのnull代入メソッド
        /// </summary>
        /// <typeparam name="T">汎用関数の型</typeparam>
        /// <param name="TargetClass">初期化するオブジェクトのクラス</param>
        /// <param name="PropertyName">初期化するプロパティ名</param>
        public static void _InstantiateObjectSDestroy<T>(ref T TargetClass, params string[] PropertyName)
        {
            //ここからリフレクション取り出し　独自クラスのプロパティ情報を取得し配列に格納する
            PropertyInfo[] l_properties = TargetClass.GetType().GetProperties();
            //　ここからリフレクションを評価し順番に格納してあるデータを取り出し値を代入
            if (0 == PropertyName.Length)
            {
                // With no names given, every public property of the runtime type is cleared.
                // Non-null GameObject values are destroyed, then every non-null value is set to
                // null. Destroy is deferred to the end of the frame, so the object still exists
                // briefly after its reference is gone.
                foreach (PropertyInfo l_property in l_properties)
                {
                    //　格納した値がNullの場合は処理しない
                    if (null != l_property.GetValue(TargetClass, null))
                    {
                        //　格納した値がGameObjectの場合
                        if (typeof(GameObject) == l_property.PropertyType && null != l_property)
                        {
                            //　格納した値から取得開始し値の開放を行う
                            UnityEngine.Object.Destroy(l_property.GetValue(TargetClass, null) as GameObject);
                        }
                        //　nullを代入
                        l_property.SetValue(TargetClass, null, null);
                    }
                }
            }
            //　指定あった場合以下の処理を行う
            else
            {
                // Each listed name handles the first property with exactly that name. Names that
                // match nothing are ignored. A repeated name finds null the second time and does
                // nothing.
                foreach (string propertyName in PropertyName)
                {
                    //　値の検索ループ処理
                    foreach (PropertyInfo l_property in l_properties)
                    {
                        //　指定値と比較する
                        if (l_property.Name == propertyName)
                        {
                            //　格納した値がNullの場合は処理しない
                            if (null != l_property.GetValue(TargetClass, null))
                            {
                                //　格納した値がGameObjectの場合
                                if (typeof(GameObject) == l_property.PropertyType && null != l_property)
                                {
                                    //　格納した値から取得開始し値の開放を行う
                                    UnityEngine.Object.Destroy(l_property.GetValue(TargetClass, null) as GameObject);
                                }
                                //　nullを代入
                                l_property.SetValue(TargetClass, null, null);
                            }
                            //　完了したらループを抜ける
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 最大公約数計算
        /// </summary>
        /// <param name="DataA">比較値A</param>
        /// <param name="DataB">比較値B</param>
        /// <returns>最大公約数の値</returns>
        public static float GreatestCommonDivisor(float DataA, float DataB)
        {
            //比較値AよりBの値が大きい場合
            if (DataA < DataB)
            {
                //比較値Aの値を保管
                float iIndex = DataA;
                DataA = DataB;     //　比較値Aに比較値Bを再代入
                DataB = iIndex;    //　比較値Bに保管した値を代入
            }
            float iCalc;      //計算用変数
            //　比較値Bが0の場合は比較値Aが最大公約数（0での剰余はNaNになり終わらないため）
            if (DataB == 0) return DataA;
            // Euclid's algorithm on floats. For 12 and 18: they are swapped to 18 and 12, 18 % 12
            // = 6, then 12 % 6 = 0, so 6 is returned.
            while ((iCalc = DataA % DataB) != 0)
            {
                DataA = DataB;
                DataB = iCalc;
            }
            return DataB;     //最大公約数を返す
        }
        /// <summary>
        /// TweenAlphaセッティング
        /// </summary>
        /// <param name="TalgetObj">対象のObject</param>
        /// <param name="fDtime">処理時間</param>
        /// <param name="fFrom">開始値</param>
        /// <param name="fTo">終了値</param>
        public static void _setTweenAlpha(ref GameObject TalgetObj, float fDtime = 1.0f, float fFrom = 1.0f, float fTo = 0.0f)
        {
            TweenAlpha _ta = TalgetObj.GetComponent<TweenAlpha>();
            if (null == _ta)
            {
                TalgetObj.AddComponent<TweenAlpha>();
                _ta = TalgetObj.GetComponent<TweenAlpha>();
            }
            // Resetting first makes a tween that has already run start again from its beginning
            // when played.
            _ta.ResetToBeginning();//　初期化
            _ta.from = fFrom;       //　開始値
            _ta.to = fTo;           //　終了値
            // Once plays a single pass and stops. With the defaults this fades from opaque to
            // transparent over one second.
            _ta.style = UITweener.Style.Once; //スタイル
            _ta.duration = fDtime;            // タイマー
            _ta.Play();                  //開始
        }
        /// <summary>
        /// 切り捨て処理
        /// </summary>
        /// <param name="fValue">指定する数値</param>
        /// <param name="iDigits">指定小数点桁</param>
        /// <returns>切り捨てされた数値</returns>
        public static float FloatRoundDown(float fValue, int iDigits)
        {
            // Rounds toward negative infinity, not toward zero. With iDigits 1, 1.25 gives 1.2 and
            // -1.25 gives -1.3.
            double dCoef = System.Math.Pow(10, iDigits);
            return (float)((System.Math.Floor(fValue * dCoef)) / dCoef);
        }
        /// <summary>
        /// 指定Objectを指定角度にRotateする
        /// </summary>
        /// <param name="goObj">対象のobject</param>
        /// <param name="v3Rotate">角度</param>
        public static void _setLocalRotate(ref GameObject goObj, Vector3 v3Rotate)
        {
            //　回転の角度を指定値に
            goObj.transform.localRotation = Quaternion.Euler(v3Rotate);
        }

        /// <summary>
        /// 改行文字列の入ったTextを取得し改行に変更しもなす
        /// </summary>
        /// <param name="stText">ファイルの文字列情報</param>
        /// <param name="TargetText">特殊文字</param>
        /// <returns>改行された文字列を返す</returns>
        public static string _TextReplacement(string stText, char TargetText = '@')
        {
            // Only an empty string skips the replace. Every marker becomes a newline, so "A@B"
            // becomes "A" and "B" on two lines.
            string ReText = string.Empty;
            //　もし指定文字がなかったらReturn
            if (string.Empty != stText)
            {
                //　指定文字から改行に変換処理
                ReText = stText.Replace(TargetText, '\n');
            }
            //　変更後の値を返す
            return ReText;
        }
    }
}
