/*
 * Handles the login-server connection. Awake may replace the built-in host and port with the
 * contents of an "addr" text asset, then opens a Socket_Tcp, requests the bulletin once connected,
 * and registers a reconnect handler that resends the saved credentials. LoginToServer and
 * SwitchToServer keep the account, password and chosen server in static fields. ConnectToLogin
 * later reuses these on a new connection to obtain a game token for LogicService, and then closes
 * that connection.
 */
using LoginSer;
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 这个类主要是处理和登录服的通讯
/// </summary>
public class LoginService : MonoBehaviour
{
    private static LoginService instance;
    public Socket_Tcp net;
    /// <summary>
    /// ip地址
    /// </summary>
    private  static string addr = "127.0.0.1";
    /// <summary>
    /// 端口
    /// </summary>
    private  static int port =3564;
    /// <summary>
    /// 版本号
    /// </summary>
    private  static int version=1800;
    /// <summary>
    /// 选择的服务器
    /// </summary>
    private  static string ChooseUid;

    public bool useDefault;
    public string bulletin;
    private void Awake()
    {
        instance = this;
        ResourcesLoader.Load<TextAsset>("addr", (data) =>
        {
            // When useDefault is set and the game runs in the Windows editor, the asset is ignored
            // and the built-in host and port are kept.
            if(useDefault && Application.platform == RuntimePlatform.WindowsEditor)
            {
            }
            else
            {
                if (data != null && data.text != "")
                {
                    // The asset must hold "host:port"; text without a colon throws on parts[1], and
                    // a port that is not a number throws in Int32.Parse.
                    var parts = data.text.Split(':');
                    addr = parts[0];
                    port = Int32.Parse(parts[1]);
                }
            }
            
            // net is assigned only when this load callback runs, so it stays null until the asset
            // load finishes.
            net = Socket_Tcp.NewInstance(addr, port, transform,
                /*连接成功后的第一个通讯*/ () =>
                {
                    net.SendAndListen<ReqBulletin, ResBulletin>(MsgId.Bulletin, (res) =>
                    {
                        // The bulletin text is kept in a public field, and the change is announced
                        // through BulletinChange.
                        bulletin = res.Line;
                        EventCenter.EM.Singleton.Invoke(EventCenter.EType.BulletinChange);
                    });
                });

            //重连事件注册
            net.RegisterErrorMsg(() =>
            {
                //未登陆前 断线在登录游戏界面处理 多加处理会出现bug
                if (String.IsNullOrEmpty(account))
                {
                    return;
                }

                if (account != "")
                {
                    // The credentials saved by LoginToServer are sent again after the reconnect.
                    net.SendDataToServer<ReqLoginToSer>(MsgId.LoginToSer, (req) =>
                    {
                        req.Account = account;
                        req.Pwd = pwd;
                        req.Version = version;
                    });
                }
            });
        },true);
    }

    /// <summary>
    ///  连接到登录服进行校验登录信息
    /// </summary>
    /// <param name="onconnect"></param>
    public void ConnectToLogin(Transform transform,UnityAction<string> onconnect)
    {
        //连接到登录服
        net = Socket_Tcp.NewInstance(addr,port,transform, () =>
        {
            //进行登录认证
            net.SendDataToServer<ReqLoginToSer>(MsgId.LoginToSer, (req) =>
            {
                // Uses the account and password saved by an earlier LoginToServer, with the static
                // version number.
                req.Account = account;
                req.Pwd = pwd;
                req.Version = version;
            });

            // The login reply is not inspected; any reply goes straight on to choosing the server
            // saved by SwitchToServer.
            net.RegistFunc<ResLoginToSer>(MsgId.LoginToSer, (_) =>
            {
                //选择服务器
                net.SendDataToServer<ReqChooseGameSer>(MsgId.ChooseGameSer,(req)=>
                {
                    req.ChooseUid=ChooseUid;
                });

                net.RegistFunc<ResChooseGameSer>(MsgId.ChooseGameSer,(res)=>
                {
                    onconnect?.Invoke(res.Token);
                    // The token is handed to the caller before this login connection is closed.
                    net.CloseAll();
                });
            });
        });
    }

    /// <summary>
    /// 停止和服务器的通讯
    /// </summary>
    public void CloseNet()
    {
        net.CloseAll();
    }
    /// <summary>
    /// 单例
    /// </summary>
    /// <returns></returns>
    public static LoginService GetInstance()
    {
        return instance;
    }


    /// <summary>
    /// Filled in while LoginToServer builds its request, and read by the reconnect handler and by
    /// ConnectToLogin.
    /// </summary>
    static string account, pwd;
    /// <summary>
    /// 登录到服务器
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pwd"></param>
    /// <param name="call">回调</param>
    public void LoginToServer(string account, string pwd, UnityAction<ResLoginToSer> call)
    {
        net.SendDataToServer<ReqLoginToSer>(MsgId.LoginToSer, (req) =>
        {
            req.Account = account;
            req.Pwd = pwd;
            req.Version = version;
            // The credentials are saved inside the request builder, so they are stored when the
            // request is built.
            LoginService.account = account;
            LoginService.pwd = pwd;
        },true);
        net.RegistFunc(MsgId.LoginToSer, call);
    }



    /// <summary>
    /// 切换服务器
    /// </summary>
    /// <param name="serUid"></param>
    /// <param name="res"></param>
    public void SwitchToServer(string serUid, UnityAction<ResChooseGameSer> res)
    {
        net.SendDataToServer<ReqChooseGameSer>(MsgId.ChooseGameSer, (req) =>
        {
            // The chosen uid is kept for the server choice that ConnectToLogin makes later.
            ChooseUid =req.ChooseUid=serUid;
        }, true);
        net.RegistFunc(MsgId.ChooseGameSer, res);
    }


    /// <summary>
    /// 创建新账号
    /// </summary>
    /// <param name="account"></param>
    /// <param name="pwd"></param>
    /// <param name="call"></param>
    public void CreateAccount(string account, string pwd, UnityAction<ResRegisterNewUser> call)
    {
        net.SendDataToServer<ReqRegisterNewUser>(MsgId.RegisterNewUser, (req) =>
        {
            req.Account = account;
            req.Pwd = pwd;
            // The platform name and Unity's device identifier are sent along with the new account.
            req.Platform = Application.platform.ToString();
            req.DeviceId = SystemInfo.deviceUniqueIdentifier;
        }, true);

        net.RegistFunc<ResRegisterNewUser>(MsgId.RegisterNewUser,call);
    }
}
