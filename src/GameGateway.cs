/*
 * Inspector settings: whether configs load locally, plus the SelectIP and OSSDic strings.
 */
using UnityEngine;

public class GameGateway : MonoBehaviour {

    [Header("是否从本地加载配置文件")]
    public bool IsLoadInStreamingAsset;

    [SerializeField]
    public string SelectIP;

    [SerializeField]
    public string OSSDic;
}
