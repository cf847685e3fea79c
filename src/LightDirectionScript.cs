/*
 * At Start, gives every renderer under this object, inactive ones included, its own copies of its
 * materials. It then picks one preset of light direction, IBL rotation and MatCap rotation by the
 * SelfLight seat, and writes those values and two on/off flags into the copies before assigning
 * them back. UpdateSelectedSelfLightDir copies the chosen preset into SelfLightDir, IBLRotate and
 * MatCapRotate, and SetKeyValue reads those fields, so their order in Start matters. All of this
 * happens once, so later changes to SelfLight or to the presets, including through SetSelfLight,
 * reach the materials only if both methods run again. A gizmo draws the selected light direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class LightDirectionScript: MonoBehaviour
{
    /// <summary>
    /// Maps each renderer to its own material copies. Start fills it, and SetKeyValue reads it.
    /// </summary>
    Dictionary<Renderer, List<Material>> _materials = new Dictionary<Renderer, List<Material>>();
    
    [SerializeField]
    public SelfLightDirEnum SelfLight = SelfLightDirEnum.LB;

    public bool isIBLRotateActive;

    public bool isMatCapRotateActive;

    
    /// <summary>
    /// The values 0 to 4 equal SetSelfLight's seat numbers 1 to 5 minus one.
    /// </summary>
    public enum SelfLightDirEnum
    {
        LB = 0,
        RB = 1,
        RT = 2,
        LT = 3,
        Boss = 4
    }
    
    // 小盘
    public Vector3 SelfLightDirLB;

    public Vector3 IBLRotateLB;

    [Range(0, 360)] public float MatCapRotateLB;

    public Vector3 SelfLightDirRB;

    public Vector3 IBLRotateRB;

    [Range(0, 360)] public float MatCapRotateRB;

    public Vector3 SelfLightDirRT;

    public Vector3 IBLRotateRT;

    [Range(0, 360)] public float MatCapRotateRT;

    public Vector3 SelfLightDirLT;

    public Vector3 IBLRotateLT;

    [Range(0, 360)] public float MatCapRotateLT;

    public Vector3 SelfLightDirBoss;


    public Vector3 IBLRotateBoss;


    [Range(0, 360)] public float MatCapRotateBoss;
    
    /// <summary>
    /// UpdateSelectedSelfLightDir writes this field, and the gizmo also reads it. Before Start runs
    /// it is zero, so the gizmo line has no length.
    /// </summary>
    [HideInInspector]  private Vector3 SelfLightDir;
    
    [HideInInspector]  public Vector3 IBLRotate;
    
    [HideInInspector]  public float MatCapRotate;
    // 公开方法
    //设置玩家自身位置
    public void SetSelfLight(int seatId)
    {
        // Seat 1 gives LB, 2 RB, 3 RT, 4 LT and 5 Boss. Any other seat gives a value that matches
        // no case, so UpdateSelectedSelfLightDir would keep the current values. This method only
        // changes the enum and does not touch the materials.
        SelfLight = (SelfLightDirEnum)(seatId-1);
    }
    

    void Start()
    {
        // 获取所有子对象（包括禁用的）的Renderer组件
        var renderersInChildren = GetComponentsInChildren<Renderer>(true);

        // 深拷贝每个渲染器的原始材质数组（保留原始值）
        foreach (var rend in renderersInChildren)
        {
            var clonedMaterials = new List<Material>();
            // Each material is copied into a new instance, so the list holds separate materials
            // that SetKeyValue edits.
            foreach (var mat in rend.materials)
            {
                clonedMaterials.Add(new Material(mat)); // 每个材质的新实例
            }
            _materials[rend] = clonedMaterials;
        }

        // This must run before SetKeyValue, which reads the fields it sets.
        UpdateSelectedSelfLightDir();
        SetKeyValue();
    }


    void Update()
    {
    }

    /// <summary>
    /// 设置材质参数
    /// </summary>
    void SetKeyValue()
    {
        // 遍历所有Renderer，设置材质参数
        foreach (var kvp in _materials)
        {
            var rend = kvp.Key; 
            var originalMaterials = kvp.Value;

            // --- 核心逻辑 ---
            // 对每个Renderer的材质实例设置参数
            foreach (var mat in originalMaterials)
            {
                // The flag is 1 while the application is playing and 0 otherwise.
                mat.SetFloat("_SelfLight", Application.isPlaying? 1: 0);
                if (isIBLRotateActive == true)
                {
                    mat.SetFloat("_isIBLRotateActive", 1);

                    // When the flag is off, _IBLRotate keeps whatever value the material copy
                    // already had. The same holds for _MatCapRotate below.
                    mat.SetVector("_IBLRotate", IBLRotate);
                }
                else
                {
                    mat.SetFloat("_isIBLRotateActive", 0);
                }
                if (isMatCapRotateActive == true)
                {
                    mat.SetFloat("_isMatCapRotateActive", 1);

                    mat.SetFloat("_MatCapRotate", MatCapRotate);
                }
                else
                {
                    mat.SetFloat("_isMatCapRotateActive", 0);
                }
                
                // The direction is written to every material regardless of the two flags.
                mat.SetVector("_SelfLightDir", SelfLightDir);
                
                
                
            }

            // 将修改后的材质实例列表赋值回Renderer（覆盖原始材质）
            rend.materials = originalMaterials.ToArray();
        }
    }


    void UpdateSelectedSelfLightDir()
    {
        // An enum value outside the five cases leaves the previous values unchanged.
        switch (SelfLight)
        {
            case SelfLightDirEnum.LB:
                SelfLightDir = SelfLightDirLB;
                IBLRotate = IBLRotateLB;
                MatCapRotate = MatCapRotateLB;
                break;
            case SelfLightDirEnum.RB:
                SelfLightDir = SelfLightDirRB;
                IBLRotate = IBLRotateRB;
                MatCapRotate = MatCapRotateRB;
                break;
            case SelfLightDirEnum.RT:
                SelfLightDir = SelfLightDirRT;
                IBLRotate = IBLRotateRT;
                MatCapRotate = MatCapRotateRT;
                break;
            case SelfLightDirEnum.LT:
                SelfLightDir = SelfLightDirLT;
                IBLRotate = IBLRotateLT;
                MatCapRotate = MatCapRotateLT;
                break;
            case SelfLightDirEnum.Boss:
                SelfLightDir = SelfLightDirBoss;
                IBLRotate = IBLRotateBoss;
                MatCapRotate = MatCapRotateBoss;
                break;
        }

    }


    

    #region 光源方向可视化
    public float gizmoLength = 10f; // 光线长度可调
    public Color lightColor = Color.white;

    void OnDrawGizmos()
    {
        // 从脚本获取光源方向
        Vector3 lightDir = SelfLightDir;

        // 绘制设置
        Gizmos.color = lightColor;

        // 起点：光源中心世界坐标
        Vector3 start = transform.position;

        // 终点：方向 × 长度
        Vector3 end = start + lightDir.normalized * gizmoLength;

        // 绘制方向线
        Gizmos.DrawLine(start, end);
        // The end point is the object's position plus the normalized direction times gizmoLength.
        // For example, a direction of (0,2,0) with a length of 10 ends 10 units above the object.
        Gizmos.DrawSphere(end, 0.1f); // 终点小球更醒目
    }
    #endregion
}
