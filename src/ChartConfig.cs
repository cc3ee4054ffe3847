/*
 * Holds chart-wide layout settings, node names and tags, and loads the shared chart assets from
 * one AssetBundle. Each lazy property (the two control clones and the materials) calls the
 * parameterless LoadAssets when its field is null. That call passes AssetbundlePath to
 * LoadAssets(string), where the bundle is opened at most once. There, the control prefab and
 * cursor texture are read first, then the materials are read and copied, and the bundle is
 * unloaded, so the order of those steps matters. HideControl parks the two control clones for
 * reuse instead of destroying them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PriviZo.ThreeDChart
{
    public class ChartConfig : SingletonBase<ChartConfig>
    {
        /// <summary>
        /// Every lazy getter reaches the bundle through this path. Set it before the first such
        /// get: once a bundle reference is held, a changed value here is not read again.
        /// </summary>
        public string AssetbundlePath = string.Empty;

        /// <summary>
        /// These serialized numbers are only defaults. Values saved on the component in a scene or
        /// prefab replace them, and each is exposed read-only through the lower-case property
        /// below.
        /// </summary>
        [SerializeField]
        private float _chartDepth = 30f;
        [SerializeField]
        private float _defaultDrawAreaPadding = 3f;//DrawArea的padding
        [SerializeField]
        private float _titleYPadding = 10f;
        [SerializeField]
        private float _chartDataColumnTextSize = 14f;
        [SerializeField]
        private float _legendYPadding = 3f;//图例的y边距
        [SerializeField]
        private float _legendItemPadding = 17.4f;//图例项边距
        /// <summary>
        /// Stored as a fraction, 0.06, and the accessor returns it unchanged, with no scaling by
        /// 100.
        /// </summary>
        [SerializeField]
        private float _barPaddingPercent = 0.06f;
        [SerializeField]
        private float _axisTextSize = 14f;
        [SerializeField]
        private float _axisTextPadding = 8.7f;
        [SerializeField]
        private float _axisDepth = 1f;//x轴y轴光柱深度
        [SerializeField]
        private float _axisModelPadding = 10f;
        [SerializeField]
        private float _gridLineRadius = 0.8f;
        [SerializeField]
        private float _legendTextSize = 14f;
        [SerializeField]
        private float _titleTextSize = 20f;
        [SerializeField]
        private float _lineChartWidth = 3f;
        [SerializeField]
        private float _pieChartPaddingAngle = 5f;

        /// <summary>
        /// Static, so CursorTexture can be read without the instance, but only the instance's
        /// LoadCursor fills it. It stays null until a load has run, unless it is assigned through
        /// the setter.
        /// </summary>
        private static Texture2D _cursorTexture;
        /// <summary>
        /// LoadControlObject overwrites this on the first load with the bundle's prefab, or with
        /// null if the bundle has no asset at that path.
        /// </summary>
        [SerializeField]
        private GameObject _controlPrefab;
        /// <summary>
        /// The setter replaces the whole list, so callers still holding the old list keep the old
        /// reference.
        /// </summary>
        private List<ItemChart> _chartList = new List<ItemChart>();
        private bool _isOpenedPPT = true;
        private bool _isChart3D = true;
        /// <summary>
        /// NonSerialized keeps this public array out of the saved component data, so the seven
        /// colors here are always the starting values and cannot be edited in the Inspector.
        /// </summary>
        [NonSerialized]
        public Color[] chartColors =
         {
            Color.red,
            Color.green,
            Color.blue,
            Color.yellow,
            Color.magenta,
            Color.cyan,
            Color.grey
        };
        public List<ItemChart> ChartList
        {
            get { return _chartList; }
            set { _chartList = value; }
        }
        public bool IsOpenedPPT
        {
            get { return _isOpenedPPT; }
            set { _isOpenedPPT = value; }
        }
        public bool IsChart3D
        {
            get { return _isChart3D; }
            set { _isChart3D = value; }
        }

        public float chartDepth { get { return _chartDepth; } }
        public float defaultDrawAreaPadding { get { return _defaultDrawAreaPadding; } }
        public float titleYPadding { get { return _titleYPadding; } }
        public float chartDataColumnTextSize { get { return _chartDataColumnTextSize; } }
        public float legendYPadding { get { return _legendYPadding; } }
        public float legendItemPadding { get { return _legendItemPadding; } }
        public float barPaddingPercent { get { return _barPaddingPercent; } }
        public float axisTextSize { get { return _axisTextSize; } }
        public float axisTextPadding { get { return _axisTextPadding; } }
        public float legendTextSize { get { return _legendTextSize; } }
        public float titleTextSize { get { return _titleTextSize; } }
        public float axisDepth { get { return _axisDepth; } }
        public float axisModelPadding { get { return _axisModelPadding; } }
        public float gridLineRadius { get { return _gridLineRadius; } }
        public float lineChartWidth { get { return _lineChartWidth; } }
        public float pieChartPaddingAngle { get { return _pieChartPaddingAngle; } }
        public const string DrawAreaNodeName = "DrawArea";
        public const string DrawAreaTextNode = "DrawAreaTextNode";
        public const string TitleNode = "Title";
        public const string HistogramNode = "Histogram";
        public const string HistogramModelNode = "HistogramModel";
        public const string LineChartNode = "LineChart";
        public const string LineChartLineNode = "LineNode";
        public const string LineChartControlNode = "LineControlNode";
        public const string LineChart3DSingleNode = "LineSingleNode";//3D的图表线
        public const string PieChartNode = "PieChart";
        public const string PieChartSectorNode = "SectorNode";
        public const string LegendTextNode = "LegendText";
        /// <summary>
        /// Unlike the const names above, these are mutable statics shared across the program.
        /// </summary>
        public static string ChartTag = "TagChart";
        public static string ChartDataColumnTag = "TagChartDataColumn";
        public static string ChartControlTag = "TagChartControl";
        public static bool IsEdit = true;
        /// <summary>
        /// One third, evaluated as float division at compile time.
        /// </summary>
        public const float Part3 = 1f / 3f;

        public static Texture2D CursorTexture
        {
            get { return _cursorTexture; }
            set { _cursorTexture = value; }
        }

        #region AssetBundle
        private AssetBundle _assetbundle;

        private GameObject _controlObj;
        private GameObject _controlObj2;
        /// <summary>
        /// Creates one clone of the control prefab on first use and returns that clone afterwards.
        /// Unity's overloaded == treats a destroyed clone as null, so a destroyed clone is replaced
        /// by a fresh one. LoadAssets runs first so the prefab field holds the bundle's prefab
        /// before Instantiate.
        /// </summary>
        public GameObject ControlObject
        {
            get
            {
                if (_controlObj == null)
                {
                    LoadAssets();
                    _controlObj = GameObject.Instantiate(_controlPrefab);
                }
                return _controlObj;
            }
        }
        /// <summary>
        /// A second clone of the same prefab, cached separately from ControlObject, so two controls
        /// can exist at once. HideControl handles both.
        /// </summary>
        public GameObject ControlObject2
        {
            get
            {
                if (_controlObj2 == null)
                {
                    LoadAssets();
                    _controlObj2 = GameObject.Instantiate(_controlPrefab);
                }
                return _controlObj2;
            }
        }

        /// <summary>
        /// After the first load this still points to the unloaded bundle. That object compares
        /// equal to null under Unity's == but is not a C# null.
        /// </summary>
        internal AssetBundle Assetbundle
        {
            get
            {
                return _assetbundle;
            }
        }

        private String _assetPath;

        private Material _chartGradientMaterial;
        public Material ChartGradientMaterial
        {
            // Each material getter below follows this pattern: a null field triggers LoadAssets.
            // After the first load the guard in LoadAssets stays closed, so a material missing
            // from the bundle makes every later get return null without another load attempt.
            get
            {
                if (_chartGradientMaterial == null)
                {
                    LoadAssets();
                }
                return _chartGradientMaterial;
            }
        }

        private Material _chartGradientNoGlossMaterial;

        public Material ChartGradientNoGlossMaterial
        {
            get
            {
                if (_chartGradientNoGlossMaterial == null)
                {
                    LoadAssets();
                }
                return _chartGradientNoGlossMaterial;
            }
        }
        private Material _chartTextureMaterial;
        public Material ChartTextureMaterial
        {
            get
            {
                if (_chartTextureMaterial == null)
                {
                    LoadAssets();
                }
                return _chartTextureMaterial;
            }
        }

        private Material _pieChartColorMaterial;
        public Material PieChartColorMaterial
        {
            get
            {
                if (_pieChartColorMaterial == null)
                {
                    LoadAssets();
                }
                return _pieChartColorMaterial;
            }
        }

        private Material _lineChartColorMaterial;
        public Material LineChartColorMaterial
        {
            get
            {
                if (_lineChartColorMaterial == null)
                {
                    LoadAssets();
                }
                return _lineChartColorMaterial;
            }
        }

        private Material _histogramColorMaterial;
        public Material HistogramColorMaterial
        {
            get
            {
                if (_histogramColorMaterial == null)
                {
                    LoadAssets();
                }
                return _histogramColorMaterial;
            }
        }

        private Material _axisMaterial;
        public Material AxisMaterial
        {
            get
            {
                if (_axisMaterial == null)
                {
                    LoadAssets();
                }
                return _axisMaterial;
            }
        }
        #endregion

        private void Awake()
        {
        }

        /// <summary>
        /// Deactivates each clone, detaches it from its parent and removes its ChartControlBase
        /// component. The next ControlObject or ControlObject2 get therefore returns the same
        /// object, now without that component. Unity defers Destroy to the end of the frame, so the
        /// component still exists for the rest of this frame.
        /// </summary>
        public void HideControl()
        {
            if (_controlObj != null)
            {
                _controlObj.SetActive(false);
                _controlObj.transform.parent = null;
                ChartControlBase cb = _controlObj.GetComponent<ChartControlBase>();
                Destroy(cb);
            }

            if (_controlObj2 != null)
            {
                _controlObj2.SetActive(false);
                _controlObj2.transform.parent = null;
                ChartControlBase cb = _controlObj2.GetComponent<ChartControlBase>();
                Destroy(cb);
            }
        }

        public void LoadAssets(string path)
        {
            // Loading runs at most once. While a bundle reference is held, later calls are
            // ignored, including calls with a different path. The reference itself is tested:
            // Unload destroys the bundle, and a destroyed object compares equal to null.
            if (ReferenceEquals(_assetbundle, null))
            {
                _assetPath = path;
                // LoadFromFile returns null when the file cannot be opened as a bundle. The field
                // then stays a true null, and the guard remains open for a later call.
                _assetbundle = AssetBundle.LoadFromFile(_assetPath);
                // The prefab and cursor must be read here, before LoadMaterialsCallBack, because
                // that call unloads the bundle at its end.
                LoadControlObject();
                LoadCursor();
                LoadMaterialsCallBack(_assetbundle);
            }
        }

        private void LoadAssets()
        {
            // Lets the lazy getters start loading without a path argument, using the
            // AssetbundlePath field.
            LoadAssets(AssetbundlePath);
        }

        /// <summary>
        /// 加载图表的控件
        /// </summary>
        private void LoadControlObject()
        {
            // Replaces the serialized prefab reference. GetAsset yields null when the bundle has
            // no entry at this path.
            _controlPrefab = GetAsset<GameObject>(_assetbundle, "assets/Resources/chart/控件-资源.prefab");
        }

        private void LoadCursor()
        {
            _cursorTexture = GetAsset<Texture2D>(_assetbundle, "assets/Resources/chart/InputField/select.png");
        }

        /// <summary>
        /// Reads each material and replaces it with an Instantiate copy, so the cached material is
        /// an object of its own rather than the bundle's asset. Then it unloads the bundle. A null
        /// bundle skips all of this and leaves every material field unchanged.
        /// </summary>
        private void LoadMaterialsCallBack(AssetBundle assetbundle)
        {
            if (assetbundle != null)
            {
                try
                {

                    _chartGradientMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/chartgradientmaterial.mat");

                    if (_chartGradientMaterial != null)
                    {
                        _chartGradientMaterial = GameObject.Instantiate(_chartGradientMaterial);
                    }

                    _chartGradientNoGlossMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/chartgradientnoglossmaterial.mat");

                    if (_chartGradientNoGlossMaterial != null)
                    {
                        _chartGradientNoGlossMaterial = GameObject.Instantiate(_chartGradientNoGlossMaterial);
                    }

                    _chartTextureMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/charttexturematerial.mat");

                    if (_chartTextureMaterial != null)
                    {
                        _chartTextureMaterial = GameObject.Instantiate(_chartTextureMaterial);
                    }

                    _pieChartColorMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/piechartcolormaterial.mat");

                    if (_pieChartColorMaterial != null)
                    {
                        _pieChartColorMaterial = GameObject.Instantiate(_pieChartColorMaterial);
                    }

                    _lineChartColorMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/linechartcolormaterial.mat");

                    if (_lineChartColorMaterial != null)
                    {
                        _lineChartColorMaterial = GameObject.Instantiate(_lineChartColorMaterial);
                    }

                    _histogramColorMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/histogramcolormaterial.mat");

                    if (_histogramColorMaterial != null)
                    {
                        _histogramColorMaterial = GameObject.Instantiate(_histogramColorMaterial);
                    }

                    _axisMaterial = GetAsset<Material>(assetbundle, "assets/Resources/chart/aixsmaterial.mat");

                    if (_axisMaterial != null)
                    {
                        _axisMaterial = GameObject.Instantiate(_axisMaterial);
                    }

                    // Unload(false) releases the bundle but keeps objects already loaded from it.
                    // The prefab, the cursor texture and the material copies stay usable, but no
                    // further asset can be read from this bundle.
                    assetbundle.Unload(false);

                }
                catch (Exception)
                {
                    // Rethrows the original exception unchanged. A failure before Unload leaves
                    // the bundle loaded and the material fields after the failing step unassigned.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns default(T), which is null for any Unity object type, when the bundle has no
        /// entry with exactly this name. The assetbundle argument must be non-null, because
        /// Contains is called on it directly.
        /// </summary>
        public static T GetAsset<T>(AssetBundle assetbundle, String name) where T : UnityEngine.Object
        {
            T t = default(T);
            if (assetbundle.Contains(name))
            {
                t = assetbundle.LoadAsset<T>(name);
            }
            return t;
        }
    }
}
