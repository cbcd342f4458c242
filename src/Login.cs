/*
 * Drives the login screen. The saved account and password prefill the form, and a login request
 * brings up the server list. Starting the game passes the chosen server's address and token to the
 * game and chat connections. Registration and password change are separate panels that swap with
 * the prelogin panel. Each checks input length and matching locally before calling the login
 * service. The last chosen server name and uid, the credentials, the bulletin text and the volume
 * are read from PlayerCache. A bulletin listener lights a red dot when the text differs from the
 * one last seen.
 */
using UnityEngine;
using UnityEngine.UI;
using LogicSer;
using LoginSer;
using System;

public class Login : MonoBehaviour
{
    void Awake()
    {
        // Restores the saved volume, or uses full volume when none is stored.
        AudioListener.volume = (PlayerCache.HasKey("gameVolume")) ? PlayerCache.RestoreInUnity<float>("gameVolume") : 1f;
        Transform prelogin = this.transform.Find("prelogin");
        Transform assign = this.transform.Find("assign");

        InputField accountInputField = Utils.Find<InputField>(prelogin, "account");
        InputField pwdInputField = Utils.Find<InputField>(prelogin, "pwd");

        accountInputField.text = PlayerCache.RestoreInUnity<string>("userAccount");
        pwdInputField.text = PlayerCache.RestoreInUnity<string>("userPwd");

        Utils.AddBtnEvent(prelogin.Find("loginBtn"), () =>
        {
            string accountStr = accountInputField.text;
            string pwdStr = pwdInputField.text;
            // Login checks: both fields non-empty, account at most 20 characters, password at most
            // 30.
            if (accountStr == "" || pwdStr == "")
            {
                ExtentOfTips.Fly("账号和密码不能为空");
                return;
            }
            if (accountStr.Length > 20)
            {
                ExtentOfTips.Fly("账号不符合规范");
                return;
            }
            if (pwdStr.Length > 30)
            {
                ExtentOfTips.Fly("密码不符合规范");
                return;
            }
            loginSer(accountStr, pwdStr);
        });
        Utils.AddBtnEvent(prelogin.Find("regiterBtn"), () =>
        {
            prelogin.gameObject.SetActive(false);
            assign.gameObject.SetActive(true);
        });

        Utils.AddBtnEvent(assign.Find("backBtn"), () =>
        {
            prelogin.gameObject.SetActive(true);
            assign.gameObject.SetActive(false);
        });

        InputField assign_account = assign.Find("account").GetComponent<InputField>();
        InputField assign_pwd1 = assign.Find("pwd1").GetComponent<InputField>();
        InputField assign_pwd2 = assign.Find("pwd2").GetComponent<InputField>();
        Utils.AddBtnEvent(assign.Find("btn"), () =>
        {
            string pwd1 = assign_pwd1.text;
            string pwd2 = assign_pwd2.text;
            string accountStr = assign_account.text;
            // Registration checks, in order: the two passwords match, the password has 1 to 30
            // characters, and the account has 1 to 20 characters with no spaces.
            if (pwd1 != pwd2)
            {
                ExtentOfTips.Fly("两次密码不相同");
                return;
            }

            if (pwd1.Length > 30 || string.IsNullOrEmpty(pwd1))
            {
                ExtentOfTips.Fly("密码不符合规范");
                return;
            }

            if (accountStr.Length > 20 || string.IsNullOrEmpty(accountStr) || accountStr.Contains(" ") || accountStr.Contains(" "))
            {
                ExtentOfTips.Fly("账号不符合规范");
                return;
            }
            LoginService.GetInstance().CreateAccount(accountStr, pwd1, delegate (ResRegisterNewUser res)
            {
                // After the alert is dismissed, the form is cleared and the new account and
                // password go into the login fields, so the player can log in straight away.
                TipsManager.GetInstance().Alert("注册成功", () =>
                {
                    assign_pwd1.text = "";
                    assign_pwd2.text = "";
                    assign_account.text = "";
                    accountInputField.text = accountStr;
                    pwdInputField.text = pwd1;
                    prelogin.gameObject.SetActive(true);
                    assign.gameObject.SetActive(false);
                });
            });
        });
        // The bulletin and password pages are wired once here, independent of any login attempt.
        bulletin();
        changePwdPage();
    }
    // 登入管理器
    void loginSer(string accountStr,string pwdStr)
    {
        // Wires the server list buttons, sends the login request and sets up the start button. The
        // server entries themselves are built only when the login response arrives.
        LoginService login = LoginService.GetInstance();
        
        Transform prelogin = this.transform.Find("prelogin");
        Transform serverList = this.transform.Find("serverList");
        Transform serverBg = serverList.Find("serverBg");
        // Tapping the list background closes the server list; the change button on the info bar
        // opens it again.
        Utils.ButtonEvent(serverBg, () =>
        {
            serverBg.gameObject.SetActive(false);
        });

        Utils.ButtonEvent(serverList.Find("serverInfo/changeBtn"), () =>
        {
            serverBg.gameObject.SetActive(true);
        });
        Utils.ButtonEvent(serverList.Find("backBtn"), () =>
        {
            prelogin.gameObject.SetActive(true);
            serverList.gameObject.SetActive(false);
        });

        login.LoginToServer(accountStr, pwdStr, delegate (ResLoginToSer res)
        {
            prelogin.gameObject.SetActive(false);
            serverList.gameObject.SetActive(true);
            // Credentials are stored only after a successful login, so the next launch prefills
            // values that worked.
            PlayerCache.StoreInUnity("userPwd", pwdStr);
            PlayerCache.StoreInUnity("userAccount", accountStr);
            Transform serverContent = serverList.Find("serverBg/listOfSer/Viewport/Content");
            Transform lastNode = null;
            // Child 0 is the template for server entries and is taken before the children are
            // closed.
            Transform preFab = serverContent.GetChild(0);
            int index = 0;
            Utils.CloseAllChild(serverContent,false);
            Utils.Find<Text>(serverList, "serverInfo/serName").text = "";
            Utils.Find<Text>(serverList, "serverInfo/state").text = "";
            foreach (var ser in res.ServerList)
            {
                Utils.ReloadViewListWithOldChild(serverContent, ref index, preFab, delegate (Transform info)
                {
                    ServerInfo si = info.GetComponent<ServerInfo>();
                    // The server flagged Last is remembered so it can be moved to the top after
                    // the loop.
                    if (ser.Last)
                    {
                        lastNode = info;
                    }
                    string stateString = si.Show(ser.Name, ser.State, ser.Last);
                    // If this is the server picked in an earlier session, its name and status fill
                    // the info bar.
                    if (PlayerCache.RestoreInUnity<string>("lastSelectServerName") == ser.Name)
                    {
                        Utils.Find<Text>(serverList, "serverInfo/serName").text = ser.Name;
                        Utils.Find<Text>(serverList, "serverInfo/state").text = stateString;
                    }
                    Utils.ButtonEvent(info, () =>
                    {
                        // Both name and uid are cached. The name drives the info bar and the empty
                        // check on start, and the uid is what SwitchToServer receives.
                        PlayerCache.StoreInUnity("lastSelectServerName", ser.Name);
                        PlayerCache.StoreInUnity("lastSelectServerUid", ser.Uid);
                        Utils.Find<Text>(serverList, "serverInfo/serName").text = ser.Name;
                        Utils.Find<Text>(serverList, "serverInfo/state").text = stateString;
                        serverBg.gameObject.SetActive(false);
                    });
                });
            }
            if (lastNode != null)
            {
                // Puts the last-used server first in the list.
                lastNode.SetAsFirstSibling();
            }
        });
        // Shows the cached server name at once, outside the response callback.
        Utils.Find<Text>(serverList, "serverInfo/serName").text = PlayerCache.RestoreInUnity<string>("lastSelectServerName");
        Utils.ButtonEvent(serverList.Find("startBtn"), () =>
        {
            string serverName = PlayerCache.RestoreInUnity<string>("lastSelectServerName");
            string serverUid = PlayerCache.RestoreInUnity<string>("lastSelectServerUid");
            // No server has been chosen, either now or in an earlier run.
            if(string.IsNullOrEmpty(serverName))
            {
                ExtentOfTips.Fly("未选择服务器");
                return;
            }
            TipsManager.GetInstance().Confirm("是否进入" + Utils.ColorText(serverName, "yellow"), ()=> {

                LoginService.GetInstance().SwitchToServer(serverUid, (LoginSer.ResChooseGameSer data) =>
                {
                    // The loading tip covers the connection phase and is ended in the logic
                    // connection's callback.
                    TipsNode loadingNode = TipsManager.GetInstance().Loading("正在链接", 5f);
                    // Once the game server's address and token have arrived, the login connection
                    // is closed, and the chat and logic connections are started from the same
                    // response.
                    LoginService.GetInstance().CloseNet();
                    ChatService.InitSer(data.ChatAddr, data.ChatPort);
                    LogicService.GetInstance().StartNet(data.Addr, data.Port, data.Token, () =>
                    {
                        loadingNode.EndMask();
                        this.gameObject.SetActive(false);
                        UIManager.GetInstance().EnterGame();
                    });
                });
            });
        });
    }

    /// <summary>
    /// Password change checks: the account has 1 to 20 characters, and the old password has at most
    /// 30 characters and may be empty. The new password has 1 to 30 characters and must be typed
    /// the same twice. The request goes out directly on the login service's net, and on success an
    /// alert returns to the login panel.
    /// </summary>
    void changePwdPage()
    {
        Transform prelogin = transform.Find("prelogin");
        Transform pwdPage = transform.Find("pwdPage");

        Utils.ButtonEvent(prelogin.Find("changePwdBtn"), () =>
          {
              prelogin.gameObject.SetActive(false);
              pwdPage.gameObject.SetActive(true);
          });

        Utils.ButtonEvent(pwdPage.Find("backBtn"), () =>
        {
            prelogin.gameObject.SetActive(true);
            pwdPage.gameObject.SetActive(false);
        });

        Utils.ButtonEvent(pwdPage.Find("btn"), () =>
        {
            string account = Utils.Find<InputField>(pwdPage, "account").text;
            string oldPwd = Utils.Find<InputField>(pwdPage, "oldInput").text;
            if (string.IsNullOrEmpty(account))
            {
                ExtentOfTips.Fly("账号名不能为空");
                return;
            }

            if(account.Length > 20)
            {
                ExtentOfTips.Fly("账号名不符合规则");
                return;
            }

            if (oldPwd.Length > 30)
            {
                ExtentOfTips.Fly("老密码长度不符合规则");
                return;
            }
            string nPwd1 = Utils.Find<InputField>(pwdPage, "pwd1").text;
            string nPwd2 = Utils.Find<InputField>(pwdPage, "pwd2").text;

            if (string.IsNullOrEmpty(nPwd1) || nPwd1.Length > 30)
            {
                ExtentOfTips.Fly("新密码不符合规则");
                return;
            }

            if (nPwd1 != nPwd2)
            {
                ExtentOfTips.Fly("两次新密码不相同");
                return;
            }
            LoginService.GetInstance().net.SendAndListen<LoginSer.ReqChangePwd, LoginSer.ResChangePwd>(LoginSer.MsgId.ChangePwd
                , (LoginSer.ReqChangePwd req) =>
                {
                    req.Account = account;
                    req.OldPwd = oldPwd;
                    req.NewPwd = nPwd1;
                }, (LoginSer.ResChangePwd res) =>
                {
                    ExtentOfTips.Alert("密码修改成功，请牢记密码", () =>
                    {
                        prelogin.gameObject.SetActive(true);
                        pwdPage.gameObject.SetActive(false);
                    });
                }, true);
           
        });
    }

    /// <summary>
    /// Subscribes to bulletin changes and wires the bulletin button. last starts as the cached
    /// text, so a bulletin unchanged since the previous run raises no dot. A new text lights the
    /// dot and is cached as the new last, so the same text will not raise it again.
    /// </summary>
    void bulletin()
    {
        Transform serverList = transform.Find("serverList");

        string last =  PlayerCache.RestoreInUnity<string>("bulletin");
        Transform bulletinBtn = transform.Find("bulletinBtn");

        // Every bulletin change also refreshes the page text and wires its close button.
        EventCenter.EM.Singleton.Add(EventCenter.EType.BulletinChange, (EventCenter.EventArgs _ )=>
        {
            Transform page = this.transform.Find("bulletin");
            Utils.Find<UnityEngine.UI.Text>(this.transform, "bulletin/page/text/v/c/content").text = LoginService.GetInstance().bulletin;
            Utils.ButtonEvent(page.Find("page/close"), () =>
            {
                page.gameObject.SetActive(false);
            });
            //首次不变化则不首次闪红点点
            if (last != LoginService.GetInstance().bulletin)
            {
                Extend.SetOnRedDot(bulletinBtn);
                PlayerCache.StoreInUnity("bulletin",LoginService .GetInstance().bulletin);
                last = LoginService.GetInstance().bulletin;
                
            }
        });


        // Opening the bulletin clears the red dot.
        Utils.ButtonEvent(bulletinBtn, () =>
        {
            Extend.SetRedDotOff(bulletinBtn);
            this.transform.Find("bulletin").gameObject.SetActive(true);
        });
    }
}
