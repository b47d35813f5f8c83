/*
 * Holds the settings of one folder copy job: source and destination folders, keyword, last-update
 * text, trash box handling, several copy and compare switches, a retry count, a wildcard list and
 * an exclusion list of tyExclusion entries. The constructor runs InitMember, which sets every
 * field and creates the two lists that all list helpers rely on. Copy and CopyFrom transfer every
 * setting between instances and refill the destination's own lists element by element. The
 * CopyWildCardExclusion variants transfer only the lists. Equality and hashing look only at
 * FromDir and ToDir, and list helpers report failures by returning false and storing the exception
 * text in ErrorMessage.
 */
using System;
using System.Collections.Generic; //<-- コレクションを使うとき

namespace nsCCopySet
{
	public class CCopySet
	{
		/// <summary>
		/// Members number 0 to 3 in declaration order, and InitMember starts every instance at
		/// NOUSE.
		/// </summary>
		public enum eTRASHBOXKIND
		{
			NOUSE = 0,
			USE_WINDOWS,
			USE_UNDER_TO,
			USE_UNDER_ROOT,
		};

		/// <summary>
		/// Serves both as the field initializer for m_iRetryCount and as the value InitMember
		/// restores.
		/// </summary>
		public const int DEFAULT_RETRYCOUNT = 10;

		/// <summary>
		/// The constructor's InitMember call overwrites these initializers, so the effective
		/// defaults are the ones set there. For example, m_blTrashBoxDelete and
		/// m_blTrashBoxOverWrite start as true even though their declarations leave them false.
		/// </summary>
		private bool m_blSelected;					// チェックがついてるかどうか
		private string m_szFromDir = "";			// コピー元ディレクトリ
		private string m_szToDir = "";				// コピー先ディレクトリ
		private string m_szKeyword = "";			// 検索キーワード
		private string m_szLastUpdate = "";			// 最終更新日付
		private eTRASHBOXKIND m_eKindTrashBox;		// ゴミ箱の場所の種類(0:使用しない、1:ゴミ箱指定無し、2:コピー先の下付、3:ドライブ直下)
		private string m_szTrashBoxName = "";		// ゴミ箱名
		private bool m_blTrashBoxDelete;			// ゴミ箱に入っている同名ファイルを消すか false:消さない、true:消す
		private bool m_blTrashBoxOverWrite;			// ゴミ箱に入っている同名ファイルを上書きするか false:上書きしない、true:上書きする
		private bool m_blSubDir = true;				// サブディレクトリを含めるか false:含めない、true:含める
		private bool m_blDeleteNoFileFrom = true;	// コピー元に無いファイルをコピー先から削除するか false:削除しない、true:削除する
		private bool m_blCopyUpdateFile = true;		// 更新日時が新しいファイルをコピーするか false:コピーしない、true:コピーする
		private bool m_blCopySizeDifference = true;	// サイズが異なるのファイルをコピーするか false:コピーしない、true:コピーする
		private bool m_blDispSkipFile;				// タイムアウトエラー、サイズ変更をスキップ・排除したファイル表示するか false:表示しない、true:表示する
		private bool m_blIgnoreErrorFile = true;	// ファイルのオープンに失敗したら、そのファイルを無視して先に進むか false:無視しない、true:無視して先に進む
		private bool m_blNoChangeAttrib = true;		// 属性を変更しないか false:属性も変更する、true:属性は変更しない
		private bool m_blVerifyMD5 = true;			// ファイル比較にMD5を使うか false:使わない、true:使う
		private int m_iRetryCount = DEFAULT_RETRYCOUNT;
		private List<string> m_aszWildCardList;		// ワイルドカードのリスト
		private List<tyExclusion> m_aExclusionList;	// 除外リスト
		private string m_szErrorMessage = "";		// エラーメッセージ

		/// <summary>
		/// InitMember must run before any other member is used, because it is the only place the
		/// two lists are created.
		/// </summary>
		public CCopySet()
		{
			InitMember();
		}

		#region プロパティ
		public bool Selected
		{
		get{ return m_blSelected; }
		set{ m_blSelected = value; }
		}

		public string FromDir
		{
			get{ return m_szFromDir; }
			set{ m_szFromDir = value; }
		}

		public string ToDir
		{
			get{ return m_szToDir; }
			set { m_szToDir = value; }
		}

		public string Keyword
		{
			get{ return m_szKeyword; }
			set { m_szKeyword = value; }
		}

		public string LastUpdate
		{
			get{ return m_szLastUpdate; }
			set { m_szLastUpdate = value; }
		}

		public eTRASHBOXKIND KindTrashBox
		{
			get{ return m_eKindTrashBox; }
			set { m_eKindTrashBox = value; }
		}

		public string TrashBoxName
		{
			get{ return m_szTrashBoxName; }
			set { m_szTrashBoxName = value; }
		}

		public bool TrashBoxDelete
		{
			get{ return m_blTrashBoxDelete; }
			set{ m_blTrashBoxDelete = value; }
		}

		public bool TrashBoxOverWrite
		{
			get{ return m_blTrashBoxOverWrite; }
			set{ m_blTrashBoxOverWrite = value; }
		}

		public bool SubDir
		{
			get{ return m_blSubDir; }
			set { m_blSubDir = value; }
		}

		public bool DeleteNoFileFrom
		{
			get{ return m_blDeleteNoFileFrom; }
			set { m_blDeleteNoFileFrom = value; }
		}

		public bool CopyUpdateFile
		{
			get{ return m_blCopyUpdateFile; }
			set { m_blCopyUpdateFile = value; }
		}

		public bool CopySizeDifference
		{
			get { return m_blCopySizeDifference; }
			set { m_blCopySizeDifference = value; }
		}

		public bool DispSkipFile
		{
			get { return m_blDispSkipFile; }
			set { m_blDispSkipFile = value; }
		}

		public bool IgnoreErrorFile
		{
			get{ return m_blIgnoreErrorFile; }
			set{ m_blIgnoreErrorFile = value; }
		}

		public bool NoChangeAttrib
		{
			get{ return m_blNoChangeAttrib; }
			set{ m_blNoChangeAttrib = value; }
		}

		public bool VerifyMD5
		{
			get{ return m_blVerifyMD5; }
			set{ m_blVerifyMD5 = value; }
		}

		public int RetryCount
		{
			get{ return m_iRetryCount; }
			set{ m_iRetryCount = value; }
		}

		/// <summary>
		/// Has no setter and returns the live list itself, so edits made through it change this
		/// instance directly and skip AddWildCard's error capture.
		/// </summary>
		public List<string> WildCardList
		{
			get{ return m_aszWildCardList; }
		}

		/// <summary>
		/// Also returns the live list, but the entries are structs, so changing an element read
		/// from it does not change the stored entry.
		/// </summary>
		public List<tyExclusion> ExclusionList
		{
			get { return m_aExclusionList; }
		}


		public string ErrorMessage
		{
			get { return m_szErrorMessage; }
			set { m_szErrorMessage = value; }
		}
		#endregion

		/// <summary>
		/// Resets every field, including ErrorMessage, and replaces both lists with new empty ones
		/// instead of clearing the existing ones.
		/// </summary>
		private void InitMember()
		{
			m_blSelected = false;
			m_szFromDir = "";
			m_szToDir = "";
			m_szKeyword = "";
			m_szLastUpdate = "";
			m_eKindTrashBox = eTRASHBOXKIND.NOUSE;
			m_szTrashBoxName = "";
			m_blTrashBoxDelete = true;
			m_blTrashBoxOverWrite = true;
			m_blSubDir = true;
			m_blDeleteNoFileFrom = true;
			m_blCopyUpdateFile = true;
			m_blCopySizeDifference = true;
			m_blDispSkipFile = false;
			m_blIgnoreErrorFile = true;
			m_blNoChangeAttrib = true;
			m_blVerifyMD5 = true;
			m_iRetryCount = DEFAULT_RETRYCOUNT;
			m_aszWildCardList = new List<string>();
			m_aExclusionList = new List<tyExclusion>();
			m_szErrorMessage = "";
		}

		/// <summary>
		/// Both arguments must be non-null, since every field is read or written without a check.
		/// The ref on DestCopySet is never used to reassign it, so the caller's instance is filled
		/// in place. Passing the same instance twice empties both lists: Clear runs before the
		/// source Count is read, so with two wildcards the count becomes 0 and nothing is re-added.
		/// </summary>
		public static void Copy(ref CCopySet DestCopySet, CCopySet SrcCopySet)
		{
			DestCopySet.m_blSelected = SrcCopySet.m_blSelected;
			DestCopySet.m_szFromDir = SrcCopySet.m_szFromDir;
			DestCopySet.m_szToDir = SrcCopySet.m_szToDir;
			DestCopySet.m_szKeyword = SrcCopySet.m_szKeyword;
			DestCopySet.m_szLastUpdate = SrcCopySet.m_szLastUpdate;
			DestCopySet.m_eKindTrashBox = SrcCopySet.m_eKindTrashBox;
			DestCopySet.m_szTrashBoxName = SrcCopySet.m_szTrashBoxName;
			DestCopySet.m_blTrashBoxDelete = SrcCopySet.m_blTrashBoxDelete;
			DestCopySet.m_blTrashBoxOverWrite = SrcCopySet.m_blTrashBoxOverWrite;
			DestCopySet.m_blSubDir = SrcCopySet.m_blSubDir;
			DestCopySet.m_blDeleteNoFileFrom = SrcCopySet.m_blDeleteNoFileFrom;
			DestCopySet.m_blCopyUpdateFile = SrcCopySet.m_blCopyUpdateFile;
			DestCopySet.m_blCopySizeDifference = SrcCopySet.m_blCopySizeDifference;
			DestCopySet.m_blDispSkipFile = SrcCopySet.m_blDispSkipFile;
			DestCopySet.m_blIgnoreErrorFile = SrcCopySet.m_blIgnoreErrorFile;
			DestCopySet.m_blNoChangeAttrib = SrcCopySet.m_blNoChangeAttrib;
			DestCopySet.m_blVerifyMD5 = SrcCopySet.m_blVerifyMD5;
			DestCopySet.m_iRetryCount = SrcCopySet.m_iRetryCount;
			// Clearing and refilling, instead of assigning the list reference, keeps each
			// instance's list separate. With this approach, later edits on one side never show up
			// on the other.
			DestCopySet.m_aszWildCardList.Clear();
			if (SrcCopySet.m_aszWildCardList.Count > 0)
			{
				int iWildCardCount = SrcCopySet.m_aszWildCardList.Count;
				for( int i = 0; i < iWildCardCount; i++)
				{
					string szWildCard = SrcCopySet.m_aszWildCardList[i];
					DestCopySet.m_aszWildCardList.Add(szWildCard);
				}
			}
			// TrimExcess shrinks capacity to the new count. For example, a destination that held 5
			// wildcards and now gets 2 gives up the unused slots.
			DestCopySet.m_aszWildCardList.TrimExcess();
			DestCopySet.m_aExclusionList.Clear();
			if (SrcCopySet.m_aExclusionList.Count > 0)
			{
				int iExclusionListCount = SrcCopySet.m_aExclusionList.Count;
				for (int i = 0; i < iExclusionListCount; i++)
				{
					// Rebuilds each entry from Kind and Filename. Because tyExclusion is a struct,
					// the result matches a plain element copy.
					tyExclusion stData = new tyExclusion(SrcCopySet.m_aExclusionList[i].Kind, SrcCopySet.m_aExclusionList[i].Filename);
					DestCopySet.m_aExclusionList.Add(stData);
				}
			}
			DestCopySet.m_aExclusionList.TrimExcess();
			DestCopySet.m_szErrorMessage = SrcCopySet.m_szErrorMessage;
		}

		/// <summary>
		/// Touches only the two lists. The destination's folders, switches and ErrorMessage stay as
		/// they were.
		/// </summary>
		public static void CopyWildCardExclusion(ref CCopySet DestCopySet, CCopySet SrcCopySet)
		{
			DestCopySet.m_aszWildCardList.Clear();
			if (SrcCopySet.m_aszWildCardList.Count > 0)
			{
				int iWildCardCount = SrcCopySet.m_aszWildCardList.Count;
				for (int i = 0; i < iWildCardCount; i++)
				{
					string szWildCard = SrcCopySet.m_aszWildCardList[i];
					DestCopySet.m_aszWildCardList.Add(szWildCard);
				}
			}
			DestCopySet.m_aszWildCardList.TrimExcess();
			DestCopySet.m_aExclusionList.Clear();
			if (SrcCopySet.m_aExclusionList.Count > 0)
			{
				int iExclusionListCount = SrcCopySet.m_aExclusionList.Count;
				for (int i = 0; i < iExclusionListCount; i++)
				{
					tyExclusion stData = new tyExclusion(SrcCopySet.m_aExclusionList[i].Kind, SrcCopySet.m_aExclusionList[i].Filename);
					DestCopySet.m_aExclusionList.Add(stData);
				}
			}
			DestCopySet.m_aExclusionList.TrimExcess();
		}

		/// <summary>
		/// Runs Copy with this instance as the source, so the same null and self-copy behaviour
		/// applies.
		/// </summary>
		public void CopyTo(ref CCopySet DestCopySet)
		{
			Copy(ref DestCopySet, this);
		}

		public void CopyWildCardExclusionTo(ref CCopySet DestCopySet)
		{
			CopyWildCardExclusion(ref DestCopySet, this);
		}

		/// <summary>
		/// Assigns the same fields as Copy, in the opposite direction, and SrcCopySet must be
		/// non-null. Passing this instance itself leaves both lists empty, because each list is
		/// cleared before its source count is read.
		/// </summary>
		public void CopyFrom(CCopySet SrcCopySet)
		{
			m_blSelected = SrcCopySet.m_blSelected;
			m_szFromDir = SrcCopySet.m_szFromDir;
			m_szToDir = SrcCopySet.m_szToDir;
			m_szKeyword = SrcCopySet.m_szKeyword;
			m_szLastUpdate = SrcCopySet.m_szLastUpdate;
			m_eKindTrashBox = SrcCopySet.m_eKindTrashBox;
			m_szTrashBoxName = SrcCopySet.m_szTrashBoxName;
			m_blTrashBoxDelete = SrcCopySet.m_blTrashBoxDelete;
			m_blTrashBoxOverWrite = SrcCopySet.m_blTrashBoxOverWrite;
			m_blSubDir = SrcCopySet.m_blSubDir;
			m_blDeleteNoFileFrom = SrcCopySet.m_blDeleteNoFileFrom;
			m_blCopyUpdateFile = SrcCopySet.m_blCopyUpdateFile;
			m_blCopySizeDifference = SrcCopySet.m_blCopySizeDifference;
			m_blDispSkipFile = SrcCopySet.m_blDispSkipFile;
			m_blIgnoreErrorFile = SrcCopySet.m_blIgnoreErrorFile;
			m_blNoChangeAttrib = SrcCopySet.m_blNoChangeAttrib;
			m_blVerifyMD5 = SrcCopySet.m_blVerifyMD5;
			m_iRetryCount = SrcCopySet.m_iRetryCount;
			m_aszWildCardList.Clear();
			if (SrcCopySet.m_aszWildCardList.Count > 0)
			{
				int iWildCardCount = SrcCopySet.m_aszWildCardList.Count;
				for (int i = 0; i < iWildCardCount; i++)
				{
					string szWildCard = SrcCopySet.m_aszWildCardList[i];
					m_aszWildCardList.Add(szWildCard);
				}
			}
			m_aszWildCardList.TrimExcess();
			m_aExclusionList.Clear();
			if (SrcCopySet.m_aExclusionList.Count > 0)
			{
				int iExclusionListCount = SrcCopySet.m_aExclusionList.Count;
				for (int i = 0; i < iExclusionListCount; i++)
				{
					tyExclusion stData = new tyExclusion(SrcCopySet.m_aExclusionList[i].Kind, SrcCopySet.m_aExclusionList[i].Filename);
					m_aExclusionList.Add(stData);
				}
			}
			m_aExclusionList.TrimExcess();
			m_szErrorMessage = SrcCopySet.m_szErrorMessage;
		}

		/// <summary>
		/// Unlike the static CopyWildCardExclusion, this version also copies ErrorMessage from the
		/// source.
		/// </summary>
		public void CopyWildCardExclusionFrom(CCopySet SrcCopySet)
		{
			m_aszWildCardList.Clear();
			if (SrcCopySet.m_aszWildCardList.Count > 0)
			{
				int iWildCardCount = SrcCopySet.m_aszWildCardList.Count;
				for (int i = 0; i < iWildCardCount; i++)
				{
					string szWildCard = SrcCopySet.m_aszWildCardList[i];
					m_aszWildCardList.Add(szWildCard);
				}
			}
			m_aszWildCardList.TrimExcess();
			m_aExclusionList.Clear();
			if (SrcCopySet.m_aExclusionList.Count > 0)
			{
				int iExclusionListCount = SrcCopySet.m_aExclusionList.Count;
				for (int i = 0; i < iExclusionListCount; i++)
				{
					tyExclusion stData = new tyExclusion(SrcCopySet.m_aExclusionList[i].Kind, SrcCopySet.m_aExclusionList[i].Filename);
					m_aExclusionList.Add(stData);
				}
			}
			m_aExclusionList.TrimExcess();
			m_szErrorMessage = SrcCopySet.m_szErrorMessage;
		}

		/// <summary>
		///  オブジェクトの比較のためのイコール演算子のオーバーロード
		/// </summary>
		/// <param name="CopySet1">コピーセット1</param>
		/// <param name="CopySet2">コピーセット2</param>
		/// <returns>コピーセットが同じディレクトリかの判定結果</returns>
		public static bool operator == (CCopySet CopySet1, CCopySet CopySet2)
		{
			bool blResult;

			// Equality looks only at the two folder strings, using ordinal, case-sensitive
			// comparison. Keyword, trash box settings, filters and every other option are ignored,
			// so two jobs with the same folders but different options count as equal. A null
			// operand equals only another null.
			if ((object)CopySet1 == null || (object)CopySet2 == null)
			{
				blResult = ((object)CopySet1 == (object)CopySet2);
			}
			else if (CopySet1.FromDir == CopySet2.FromDir && CopySet1.ToDir == CopySet2.ToDir)
			{
				blResult = true;
			}
			else
			{
				blResult = false;
			}
			return blResult;
		}

		/// <summary>
		/// オブジェクトの比較のための不等演算子のオーバーロード
		/// </summary>
		/// <param name="CopySet1">コピーセット1</param>
		/// <param name="CopySet2">コピーセット2</param>
		/// <returns>コピーセットが同じディレクトリかの判定結果</returns>
		public static bool operator != (CCopySet CopySet1, CCopySet CopySet2)
		{
			// Uses the same null and folder tests as ==, so for any pair of operands it returns
			// the opposite result.
			bool blReturn;

			if ((object)CopySet1 == null || (object)CopySet2 == null)
			{
				blReturn = ((object)CopySet1 != (object)CopySet2);
			}
			else if (CopySet1.FromDir == CopySet2.FromDir && CopySet1.ToDir == CopySet2.ToDir)
			{
				blReturn = false;
			}
			else
			{
				blReturn = true;
			}
			return blReturn;
		}

		/// <summary>
		/// 比較したいオブジェクトと自インスタンスが同じディレクトリのコピーセットかどうかの判定
		/// </summary>
		/// <param name="objData">比較したいオブジェクト(コピーセットのみ認識)</param>
		/// <returns>比較したいオブジェクトが自インスタンスと同じディレクトリかの戻り値</returns>
		public override bool Equals(object objData)
		{
			bool blResult = false;
			//CCopySetで無ければ falseを返す
			//CCopySetへ変換できなければ null が返るので
			//このように記述している
			CCopySet objCopySet = objData as CCopySet;
			// Casting null to object makes this a reference comparison through the built-in
			// operator, not a call into the overloaded == above.
			if(objCopySet == (object)null)
			{
				blResult = false;
			}
			else if(objCopySet.FromDir == this.m_szFromDir && objCopySet.ToDir == this.m_szToDir)
			{
				blResult = true;
			}
			else
			{
				blResult = false;
			}

			return blResult;
		}

		/// <summary>
		/// System.Object.GetHashCodeをオーバーライド
		/// </summary>
		public override int GetHashCode()
		{
			// コピー元コピー先の文字列を連結して、それをハッシュコードとして返す
			return (m_szFromDir + m_szToDir).GetHashCode();
		}

		/// <summary>
		/// TrimExcess after Clear also releases the list's spare capacity.
		/// </summary>
		public void ClearWildCard()
		{
			m_aszWildCardList.Clear();
			m_aszWildCardList.TrimExcess();
		}

		public int GetWildCardCount()
		{
			return m_aszWildCardList.Count;
		}

		/// <summary>
		/// Accepts null and duplicate entries without complaint. It returns false only if Add
		/// throws, and in that case the exception text goes to ErrorMessage.
		/// </summary>
		public bool AddWildCard(string szWildCard)
		{
			bool blReturn = true;

			try
			{
				m_aszWildCardList.Add(szWildCard);
			}
			catch(Exception e)
			{
				m_szErrorMessage = e.Message;
				blReturn = false;
			}
			return blReturn;
		}

		/// <summary>
		/// An out-of-range index leaves the list unchanged and still returns true. DelExclusionList
		/// instead returns false and sets ErrorMessage for the same case.
		/// </summary>
		public bool DelWildCard(int iIndex)
		{
			bool blResult = true;

			if (iIndex >= 0 && iIndex < m_aszWildCardList.Count)
			{
				try
				{
					m_aszWildCardList.RemoveAt(iIndex);
				}
				catch(Exception e)
				{
					m_szErrorMessage = e.Message;
					blResult = false;
				}
			}
			return blResult;
		}

		/// <summary>
		/// An out-of-range index returns an empty string instead of throwing.
		/// </summary>
		public string GetWildCard(int iIndex)
		{
			string szResult = "";

			if (iIndex >= 0 && iIndex < m_aszWildCardList.Count)
			{
				szResult = m_aszWildCardList[iIndex];
			}
			return szResult;
		}
		/// <summary>
		/// Always returns true. An index outside 0..Count-1 is ignored without any error being
		/// recorded.
		/// </summary>
		public bool ReplaceWildCard(int iIndex, string szNewWildCard)
		{
			bool blResult = true;

			if (iIndex >= 0 && iIndex < m_aszWildCardList.Count)
			{
				m_aszWildCardList[iIndex] = szNewWildCard;
			}
			return blResult;
		}

		/// <summary>
		/// Works like ClearWildCard, emptying the list and dropping its spare capacity.
		/// </summary>
		public void ClearExclusionList()
		{
			m_aExclusionList.Clear();
			m_aExclusionList.TrimExcess();
		}

		public int GetExclusionListCount()
		{
			return m_aExclusionList.Count;
		}

		/// <summary>
		/// The struct is copied into the list, so later changes to the caller's variable do not
		/// affect the stored entry.
		/// </summary>
		public bool AddExclusionList(tyExclusion stExclusionList)
		{
			bool blReturn = true;

			try
			{
				m_aExclusionList.Add(stExclusionList);
			}
			catch (Exception e)
			{
				m_szErrorMessage = e.Message;
				blReturn = false;
			}
			return blReturn;
		}

		/// <summary>
		/// Fails in two ways: an out-of-range index sets a fixed message and returns false, and an
		/// exception from RemoveAt stores its own text.
		/// </summary>
		public bool DelExclusionList(int iIndex)
		{
			bool blResult = true;

			if (iIndex >= 0 && iIndex < m_aExclusionList.Count)
			{
				try
				{
					m_aExclusionList.RemoveAt(iIndex);
				}
				catch (Exception e)
				{
					m_szErrorMessage = e.Message;
					blResult = false;
				}
			}
			else
			{
				m_szErrorMessage = "指定されたインデックスにデータはありません";
				blResult = false;
			}
			return blResult;
		}

		/// <summary>
		/// Returns a copy of the stored struct, so setting Kind or Filename on the result leaves
		/// the list unchanged; use ReplaceExclusionList to update an entry. An out-of-range index
		/// yields a new entry with Kind false and an empty Filename.
		/// </summary>
		public tyExclusion GetExclusionList(int iIndex)
		{
			tyExclusion stResult;

			if (iIndex >= 0 && iIndex < m_aExclusionList.Count)
			{
				stResult = m_aExclusionList[iIndex];
			}
			else
			{
				stResult = new tyExclusion(false, "");
			}
			return stResult;
		}
		/// <summary>
		/// Like ReplaceWildCard, it returns true even when the index is out of range and nothing is
		/// replaced.
		/// </summary>
		public bool ReplaceExclusionList(int iIndex, tyExclusion stNewExclusionList)
		{
			bool blResult = true;

			if (iIndex >= 0 && iIndex < m_aExclusionList.Count)
			{
				m_aExclusionList[iIndex] = stNewExclusionList;
			}
			return blResult;
		}

	}

	/// <summary>
	/// As a value type, it is copied by every assignment, parameter pass and list read. Only the
	/// Filename string reference is shared between copies.
	/// </summary>
	public struct tyExclusion
	{
		private bool m_blKind;
		private string m_szFilename;

		public tyExclusion(bool blKind, string szFilename)
		{
			m_blKind = blKind;
			m_szFilename = szFilename;
		}

		public bool Kind
		{
			get { return m_blKind; }
			set { m_blKind = value; }
		}

		public string Filename
		{
			get { return m_szFilename; }
			set { m_szFilename = value; }
		}

		/// <summary>
		/// The ref parameter lets this write both fields into the caller's own variable instead of
		/// into a temporary copy.
		/// </summary>
		public void CopyTo(ref tyExclusion stDest)
		{
			stDest.m_blKind = m_blKind;
			stDest.m_szFilename = m_szFilename;
		}

		/// <summary>
		/// Overwrites this value's fields. On an element read from a list, this changes only the
		/// local copy.
		/// </summary>
		public void CopyFrom(tyExclusion stSrc)
		{
			m_blKind = stSrc.m_blKind;
			m_szFilename = stSrc.m_szFilename;
		}
	}
}
