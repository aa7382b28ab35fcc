using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Tokens, cash and statements, kept in GameData; and the dirty recorder every saved object
    /// shares (GameInfoMgr.dataDirtyRecorder is the same one).
    /// </summary>
    public static class PlayerInfoMgr
    {
        static public DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public static int playerTokens
        {
            get { return GameData.data.GetTokens(); }
        }

        public static float playerCashs
        {
            get { return GameData.data.GetCashs(); }
        }

        /// <summary>
        /// A negative amount pays tokens: when it is more than the balance nothing changes,
        /// OnNoTokens is sent and false returned. Otherwise OnTokensAdd carries the amount.
        /// </summary>
        public static bool AddTokens(int tokens)
        {
            GameData gameData = GameData.data;
            if (tokens < 0 && -tokens > gameData.m_Tokens)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnNoTokens);
                return false;
            }

            gameData.m_Tokens += tokens;
            gameData.SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnTokensAdd, tokens);
            return true;
        }

        public static void AddCash(float cash)
        {
            GameData gameData = GameData.data;
            gameData.m_Cashs += cash;
            gameData.SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnCashsAdd, cash);
        }

        /// <summary>
        /// Records where tokens and cash came from (negative for a payment).
        /// </summary>
        public static void AddStatement(FromType type, float cash, int token)
        {
            GameData gameData = GameData.data;
            StatementInfo info = new StatementInfo();
            info.id = gameData.m_StatementList.Count + 1;
            info.time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            info.type = type;
            info.cash = cash;
            info.token = token;
            gameData.m_StatementList.Add(info);
            gameData.SetDataDirty();
        }

        /// <summary>
        /// Multiplier of the token rewards.
        /// </summary>
        public static float GetTokenRate()
        {
            return 1;
        }

        /// <summary>
        /// Token rewards are paid as computed.
        /// </summary>
        public static int SyncToken(int token)
        {
            return token;
        }
    }
}
