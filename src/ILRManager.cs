/*
 * Loads the hot-update game assembly through HybridCLR and bridges calls into it. On the first
 * call, StartGame loads AOT metadata from Resources and reads the DLL bytes from the YooAsset base
 * package. It then binds static methods of HotGame.Main to delegates by name and passes define
 * strings. After that it checks the release flag, marks the bridge valid and invokes Start. Frame
 * methods forward only once valid, while behaviour and destroy calls forward whenever their
 * delegate is bound. The reflection helpers find a type by name in either this assembly or the
 * game assembly and return null or do nothing when the type or member is missing.
 */
using System;
using System.Reflection;
using HybridCLR;
using Fish;
using UnityEngine;
using YooAsset;

public class ILRManager
{
    /// <summary>
    /// Each delegate type must match the signature of the HotGame.Main method it is bound to, or
    /// Delegate.CreateDelegate throws.
    /// </summary>
    private delegate bool CheckReleaseDelegate();

    private delegate void CreateHotBhvDelegate(MonoBehaviour behaviour, string className);

    private delegate void DestroyHotBhvDelegate(MonoBehaviour behaviour);

    private delegate object GetBehaviourDelegate(ILRBehaviour ilrBehaviour);

    private delegate void SetUnityDefineDelegate(string define);

    /// <summary>
    /// Set by LoadGameData; until then the reflection helpers throw when isMainAssemblyType is
    /// false.
    /// </summary>
    private Assembly _gameAssembly;

    private System.Action _startFun;
    private System.Action _updateFun;
    private System.Action _lateUpdateFun;
    private System.Action _fixedUpdateFun;
    private System.Action _destroyFun;

    private CreateHotBhvDelegate _createHotBhvFun;
    private DestroyHotBhvDelegate _destroyHotBhvFun;
    private CheckReleaseDelegate _checkReleaseFun;
    private SetUnityDefineDelegate _setUnityDefine;
    private GetBehaviourDelegate _getBehaviourFun;

    public static readonly ILRManager Instance = new ILRManager();
    /// <summary>
    /// Becomes true after the first call to StartGame whose release check passes; later calls skip
    /// loading and reuse the bound delegates.
    /// </summary>
    public static bool IsValid = false;

    public ILRManager()
    {
    }

    public bool StartGame()
    {
        // 第一次初始化
        if (!IsValid)
        {
            // The order matters: the assembly must be loaded before InitGameProgram, which throws
            // on a null assembly, and InitGameProgram must bind _setUnityDefine before
            // SetUnityMacroDefine uses it.
            GameLogger.Info("Start huatuo !");
            LoadMetadata();
            LoadGameData();
            InitGameProgram();
            SetUnityMacroDefine();
        }

        // 执行程序集入口
        if (!_checkReleaseFun.Invoke())
        {
            GameLogger.LogError("请使用Release版本程序集！");
            return false;
        }

        // If the release check fails on the first call, IsValid stays false, so a later call loads
        // the metadata and assembly again.
        IsValid = true;
        _startFun?.Invoke();

        return true;
    }

    public void UpdateGame()
    {
        // Frame calls from GameLauncher are dropped until StartGame succeeds.
        if (!IsValid)
            return;

        _updateFun?.Invoke();
    }

    public void LateUpdateGame()
    {
        if (!IsValid)
            return;

        _lateUpdateFun?.Invoke();
    }

    public void FixedUpdateGame()
    {
        if (!IsValid)
            return;

        _fixedUpdateFun?.Invoke();
    }

    public void DestroyGame()
    {
        _destroyFun?.Invoke();
    }

    public void CreateHotBehaviour(MonoBehaviour behaviour, string className)
    {
        // Before InitGameProgram these forwarders do nothing, and GetHotBehaviour returns null.
        _createHotBhvFun?.Invoke(behaviour, className);
    }

    public object GetHotBehaviour(ILRBehaviour ilrBehaviour)
    {
        return _getBehaviourFun?.Invoke(ilrBehaviour);
    }

    public void DestroyHotBehaviour(MonoBehaviour behaviour)
    {
        _destroyHotBhvFun?.Invoke(behaviour);
    }

    /// <summary>
    /// 为AOT动态元数据补充元数据
    /// 移动端IOS平台使用AOT编译模式
    /// 在使用到AOT编译模式之前，需要补充AOT泛型的原始元数据
    /// </summary>
    private void LoadMetadata()
    {
        // Every TextAsset under a Resources folder path named metadata is treated as an AOT
        // assembly image and loaded in SuperSet mode.
        var aotMetaAssemblies = Resources.LoadAll<TextAsset>("metadata");
        foreach (var textAsset in aotMetaAssemblies)
        {
            HomologousImageMode optoions =
                HomologousImageMode.SuperSet;
            RuntimeApi.LoadMetadataForAOTAssembly(textAsset.bytes, optoions);
        }
    }

    /// <summary>
    /// 初始化游戏程序集
    /// </summary>
    private void InitGameProgram()
    {
        if (_gameAssembly == null)
            throw new Exception("程序集为空！");

        string mainName = "HotGame.Main";
        string startName = "Start";
        string updateName = "Update";
        string lateUpdateName = "LateUpdate";
        string fixedUpdateName = "FixedUpdate";
        string destroyName = "Destroy";
        string createHotBhvName = "CreateBehaviour";
        string destroyHotBhvName = "DestroyBehaviour";
        string checkReleaseName = "CheckReleaseDLL";
        string setUnityDefineName = "SetUnityDefine";
        string getBehaviourName = "GetBehaviour";
        // Start, Update, CreateBehaviour, DestroyBehaviour, CheckReleaseDLL, SetUnityDefine and
        // GetBehaviour are bound without a null check. Each must exist as a single public static
        // method, because CreateDelegate with a MethodInfo creates a delegate to a static method
        // and GetMethod by name alone throws on overloads.
        Type classType = _gameAssembly.GetType(mainName);
        var startMed = classType.GetMethod(startName);
        _startFun = (System.Action) Delegate.CreateDelegate(typeof(System.Action), startMed);
        var updateMed = classType.GetMethod(updateName);
        _updateFun = (System.Action) Delegate.CreateDelegate(typeof(System.Action), updateMed);
        var lateUpdateMed = classType.GetMethod(lateUpdateName);
        // LateUpdate, FixedUpdate and Destroy are optional; when absent their delegate stays null
        // and the forwarders skip them.
        if (lateUpdateMed != null)
        {
            _lateUpdateFun = (System.Action) Delegate.CreateDelegate(typeof(System.Action), lateUpdateMed);
        }

        var fixedUpdateMed = classType.GetMethod(fixedUpdateName);
        if (fixedUpdateMed != null)
        {
            _fixedUpdateFun = (System.Action) Delegate.CreateDelegate(typeof(System.Action), fixedUpdateMed);
        }

        var destroyMed = classType.GetMethod(destroyName);
        if (destroyMed != null)
        {
            _destroyFun = (System.Action) Delegate.CreateDelegate(typeof(System.Action), destroyMed);
        }

        var createHotBhvMed = classType.GetMethod(createHotBhvName);
        _createHotBhvFun = (CreateHotBhvDelegate) Delegate.CreateDelegate(typeof(CreateHotBhvDelegate), createHotBhvMed);
        var destroyHotBhvMed = classType.GetMethod(destroyHotBhvName);
        _destroyHotBhvFun =
            (DestroyHotBhvDelegate) Delegate.CreateDelegate(typeof(DestroyHotBhvDelegate), destroyHotBhvMed);
        var checkReleaseMed = classType.GetMethod(checkReleaseName);
        _checkReleaseFun = (CheckReleaseDelegate) Delegate.CreateDelegate(typeof(CheckReleaseDelegate), checkReleaseMed);
        var setUnityDefineMed = classType.GetMethod(setUnityDefineName);
        _setUnityDefine = (SetUnityDefineDelegate) Delegate.CreateDelegate(typeof(SetUnityDefineDelegate), setUnityDefineMed);
        var getBehaviourMed = classType.GetMethod(getBehaviourName);
        _getBehaviourFun = (GetBehaviourDelegate) Delegate.CreateDelegate(typeof(GetBehaviourDelegate), getBehaviourMed);
    }

    public object GetFieldValue(object target, string className, string fieldName, int bindFlags,
        bool isMainAssemblyType)
    {
        // bindFlags is a BindingFlags value passed as an int, for example 24 for Static and Public
        // (8 + 16) or 20 for Instance and Public (4 + 16). Pass a null target for static members.
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return null;
        var fieldInfo = type.GetField(fieldName, (BindingFlags) bindFlags);
        if (fieldInfo == null)
            return null;
        return fieldInfo.GetValue(target);
    }

    public void SetFieldValue(object target, string className, string fieldName, object value, int bindFlags,
        bool isMainAssemblyType)
    {
        // Same lookup as GetFieldValue. A missing type or field is ignored silently, so a
        // misspelled name never reports an error.
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return;
        var fieldInfo = type.GetField(fieldName, (BindingFlags) bindFlags);
        if (fieldInfo == null)
            return;
        fieldInfo.SetValue(target, value);
    }

    public object GetPropertyValue(object target, string className, string propertyName, int bindFlags,
        bool isMainAssemblyType)
    {
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return null;
        // Returns null both for a missing type or property and for a property whose value is null;
        // callers cannot tell the two apart.
        var property = type.GetProperty(propertyName, (BindingFlags) bindFlags);
        if (property == null)
            return null;
        return property.GetValue(target);
    }

    public void SetPropertyValue(object target, string className, string propertyName, object value, int bindFlags,
        bool isMainAssemblyType)
    {
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return;
        var property = type.GetProperty(propertyName, (BindingFlags) bindFlags);
        if (property == null)
            return;
        property.SetValue(target, value);
    }

    /// <summary>
    /// 调用方法
    /// </summary>
    /// <param name="target">实例</param>
    /// <param name="className">哪个类</param>
    /// <param name="methodName">需要执行的方法名称</param>
    /// <param name="bindFlags">查找标志</param>
    /// <param name="isMainAssemblyType">否是本代码程序集下</param>
    /// <param name="param">参数</param>
    /// <param name="parameterTypes">参数类型</param>
    /// <returns></returns>
    public object InvokeMethod(object target, string className, string methodName, int bindFlags,
        bool isMainAssemblyType, object[] param, Type[] parameterTypes)
    {
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return null;
        // parameterTypes picks the overload and must not be null; pass Type.EmptyTypes for a
        // method with no parameters.
        var method = type.GetMethod(methodName, (BindingFlags) bindFlags, null, parameterTypes, null);
        if (method == null)
            return null;
        // An exception thrown inside the called method arrives wrapped in a
        // TargetInvocationException.
        return method.Invoke(target, param);
    }

    public object CreateInstance(string className, int bindFlags, bool isMainAssemblyType, object[] param,
        Type[] parameterTypes)
    {
        var assembly = isMainAssemblyType ? Assembly.GetExecutingAssembly() : _gameAssembly;
        var type = assembly.GetType(className);
        if (type == null)
            return null;
        // bindFlags must include Instance plus Public or NonPublic for a constructor to be found,
        // for example 20 for a public one.
        var ctor =  type.GetConstructor((BindingFlags)bindFlags, null, parameterTypes, null);
        if (ctor == null)
            return null;
        return ctor.Invoke(param);
    }

    private void SetUnityMacroDefine()
    {
        // Both defines are passed on every first-time start, whatever the actual platform.
        _setUnityDefine.Invoke("UNITY_ANDROID");
        _setUnityDefine.Invoke("FISH_PLUGIN");
    }

    /// <summary>
    /// 加载游戏程序集
    /// </summary>
    private void LoadGameData()
    {
        var bytes = LoadGameDLLBytes();
        // Loads the assembly without debug symbols; LoadGameDataWithDebug also reads the PDB
        // bytes.
        _gameAssembly = System.Reflection.Assembly.Load(bytes);
    }

    private void LoadGameDataWithDebug()
    {
        var dllBytes = LoadGameDLLBytes();
        var pdbBytes = LoadGamePDBBytes();
        _gameAssembly = System.Reflection.Assembly.Load(dllBytes, pdbBytes);
    }

    private byte[] LoadGameDLLBytes()
    {
        // Both the DLL and the PDB are read from fixed paths in the base package.
        string location = $"Assets/GameRes/GameData/GameData.bytes";
        return LoadAsset(location);
    }

    private byte[] LoadGamePDBBytes()
    {
        string location = $"Assets/GameRes/GameData/GameDataDebug.bytes";
        return LoadAsset(location);
    }

    private byte[] LoadAsset(string location)
    {
        ResourcePackage resourcePackage = YooAssets.GetPackage(Game.BasePackageName);
        // The load is synchronous, so StartGame blocks until each file has been read.
        AssetOperationHandle handle = resourcePackage.LoadAssetSync<TextAsset>(location);

        byte[] bytes = (handle.AssetObject as TextAsset).bytes;

        //二进制数据已取出，直接释放掉
        handle.Release();
        return bytes;
    }
}
