using UnityEngine;
using Chess;

public class ChessBoardScene : MonoBehaviour
{
    public ChessBoardControllerBase boardController;
    public ChessBoardLogicControllerBase logicController;
    private void Awake()
    {
        // Resource management is initialised in Awake so it is ready before Start creates the
        // board and loads pieces.
        QFramework.ResKit.Init();//初始化资源管理
        
    }

    // Start is called before the first frame update
    void Start()
    {

        boardController = new Chess3DBoardController();
        boardController.Init(transform);

        //随机一个残局
        int i = UnityEngine.Random.Range(0, ChessConst.EndGameFenStr.Length);
        // Random.Range with int bounds excludes the maximum, so i is always a valid index into
        // EndGameFenStr.
        string fenstr = ChessConst.EndGameFenStr[i];

        Debug.Log("fenstr:"+ fenstr);
        ChessPiecePos[] end = ChessBoardUtils.parseFenStr(fenstr);
        Debug.Log(end);
        boardController.InitBoard(end);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
}
