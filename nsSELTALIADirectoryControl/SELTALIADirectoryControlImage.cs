/*
 * Holds an icon list loaded from resources and maps System.IO.DriveType values to positions in
 * that list. The TyDriveTypeImage values double as image indexes: the combo control stores one per
 * entry and casts it to int when drawing. The enum order and the SetKeyName order in
 * InitializeComponent therefore have to stay aligned.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace nsSELTALIADirectoryControl
{
    /// <summary>
    /// It is a Component rather than a Control, so it can sit in a container and supply the image
    /// list without drawing anything itself.
    /// </summary>
    public class SELTALIADirectoryControlImage : System.ComponentModel.Component
    {
        /// <summary>
        /// Values 0–13 match the image-list positions named in InitializeComponent; inserting or
        /// reordering a member shifts every icon.
        /// </summary>
        public enum TyDriveTypeImage : int
        {
            Computer = 0,		// PC
            Floppy35,			// FDD
            Floppy525,			// unknown(525 ﾌﾛｯﾋﾟｰﾃﾞｨｽｸ)
            CD,					// CD/DVD
            HDD,				// HDD
            NetworkDrive,		// ﾈｯﾄﾜｰｸﾄﾞﾗｲﾌﾞ
            Unknown,			// unknown
            RAM,				// RAMディスク
            Close,				// Directory Close
            Open,				// Directory Open
            NetworkFolder,
            Stuffed,
            Workgroup,
            NetworkComputer,
        };

        #region 標準メンバ変数
        private System.Windows.Forms.ImageList ilistDrive;
        private System.ComponentModel.IContainer components;
        #endregion

        #region プロパティ ■■■■■■■■■■■■■
        #region ImageListDrive
        /// <summary>
        /// ドライブ種別用イメージリスト
        /// </summary>
        public System.Windows.Forms.ImageList ImageListDrive
        {
            get
            {
                return ilistDrive;
            }
        }
        #endregion
        #endregion	// プロパティ

        #region publicなメソッド ■■■■■■■■■■■■■■■■■■■■■
        #region SELTALIADirectoryControlImage デフォルトコンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SELTALIADirectoryControlImage()
        {
            InitializeComponent();
        }
        #endregion

        #region SELTALIADirectoryControlImage オーバロードコンストラクタ
        /// <summary>
        /// オーバロードコンストラクタ
        /// </summary>
        public SELTALIADirectoryControlImage(System.ComponentModel.IContainer container)
        {
            // Adding itself to the owner's container ties its disposal to that owner, as
            // SELTALIAComboDrive does with its designer container.
            container.Add(this);
            InitializeComponent();
        }
        #endregion
        #endregion	// publicなメソッド

        #region 静的メソッド ■■■■■■■■■■■■■■■■■■■■■
        #region ConvertType
        /// <summary>
        /// DriveType型をTyDriveTypeImage型に変換
        /// </summary>
        /// <param name="dtData">変換するドライブタイプ</param>
        /// <returns>変更結果ドライブタイプ</returns>
        public static TyDriveTypeImage ConvertType(DriveType dtData)
        {
            TyDriveTypeImage retType;
            // Only CDRom, Fixed, Network, Ram and Removable get their own image; NoRootDirectory,
            // Unknown and any other value fall back to Unknown. Removable maps to Floppy35, so
            // every removable drive shows that image.
            switch (dtData)
            {
                case DriveType.CDRom:
                    retType = TyDriveTypeImage.CD;
                    break;

                case DriveType.Fixed:
                    retType = TyDriveTypeImage.HDD;
                    break;

                case DriveType.Network:
                    retType = TyDriveTypeImage.NetworkDrive;
                    break;

                case DriveType.NoRootDirectory:
                    retType = TyDriveTypeImage.Unknown;
                    break;

                case DriveType.Ram:
                    retType = TyDriveTypeImage.RAM;
                    break;

                case DriveType.Removable:
                    retType = TyDriveTypeImage.Floppy35;
                    break;

                case DriveType.Unknown:
                    retType = TyDriveTypeImage.Unknown;
                    break;

                default:
                    retType = TyDriveTypeImage.Unknown;
                    break;
            }
            return retType;
        }
        #endregion
        #endregion	// 静的メソッド

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELTALIADirectoryControlImage));
            this.ilistDrive = new System.Windows.Forms.ImageList(this.components);
            // 
            // ilistDrive
            // 
            this.ilistDrive.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilistDrive.ImageStream")));
            this.ilistDrive.TransparentColor = System.Drawing.Color.Transparent;
            this.ilistDrive.Images.SetKeyName(0, "computer16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(1, "3.5_Disk_Drive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(2, "525_DiskDrive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(3, "CD_Drive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(4, "Hard_Drive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(5, "Network_Drive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(6, "UnknownDrive16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(7, "ram16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(8, "folder_closed_16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(9, "folder_open16X16x32.ico");
            this.ilistDrive.Images.SetKeyName(10, "Network_Folder16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(11, "Folder_stuffed16X16X32.ico");
            this.ilistDrive.Images.SetKeyName(12, "group16x16x32.ico");
            this.ilistDrive.Images.SetKeyName(13, "Network16x16x32.ico");

        }
        #endregion
        #endregion	// Windows フォーム デザイナで生成されたコード
    }
}
