/*
 * Serializes client game requests as protobuf messages and sends each one through a single Photon
 * operation request, while keeping the latest payload of each request type so it can be replayed
 * after a disconnect. Each public Req method fills one message, serializes it into a MemoryStream
 * and passes the bytes, with a FRONT_GAME_PROTOCOL id, to SendRequest. SendRequest either sends
 * the packet and then records it in _dicSendPackets, or, when the server is in use but the
 * connection is down, only records it and starts disconnect handling. ReSendLastRequest replays
 * the recorded packets in the order they were first recorded. ReceivedResPacketForLastRequest
 * drops a record when the response with the matching name arrives, and clears all replay state
 * once the last replayed request has been answered.
 */
using System.IO;
using ExitGames.Client.Photon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using P3FrontServerCommon;
using dralelor;

/// <summary>
/// ViewController supplies the constructor arguments, IsConnected and SendOperation used below;
/// this class adds the request builders and the replay record around them.
/// </summary>
public class P3NetworkController : ViewController
{
    /// <summary>
    /// One recorded request: the protobuf id, the serialized bytes and a sequence number that fixes
    /// its place in a replay.
    /// </summary>
    private struct sSendPacket
    {
        /// <summary>
        /// Creation order of this record, taken from the shared counter below; records made later
        /// always hold larger values, and 0 only appears after Reset or in a default struct.
        /// </summary>
        public ulong iSeq;
        public int protobufId;
        public byte[] buffer;

        /// <summary>
        /// Every construction takes the next sequence number, so two records of different request
        /// types can be put back into the order they were made.
        /// </summary>
        public sSendPacket(int protobufId, byte[] buffer)
        {
            // Post-increment: the first packet built gets 1 and leaves the counter at 2, the next
            // gets 2, and so on.
            iSeq = _iNextSendPacketSeq++;
            this.protobufId = protobufId;
            this.buffer = buffer;
        }

        /// <summary>
        /// Static, so one counter is shared by every controller instance; ResetSendPackets does not
        /// touch it, and numbering keeps rising across resets.
        /// </summary>
        private static ulong _iNextSendPacketSeq = 1;

        /// <summary>
        /// Clears all three fields; a protobufId of 0 is the value ReSendLastRequest treats as an
        /// empty record and skips.
        /// </summary>
        public void Reset()
        {
            iSeq = 0;
            protobufId = 0;
            buffer = null;
        }

        /// <summary>
        /// Comparison delegate for List.Sort that orders records by ascending iSeq; for example
        /// records with sequences 7 and 3 compare positive, so the one with 3 is placed first.
        /// </summary>
        public static int Compare(sSendPacket a, sSendPacket b)
        {
            // Comparer.Default boxes both ulong values and compares them numerically, returning
            // negative, zero or positive.
            return System.Collections.Comparer.Default.Compare(a.iSeq, b.iSeq);
        }
    }

    /// <summary>
    /// True from the moment a replay starts until ResetSendPackets runs; while it is true,
    /// SetLastSendRequest keeps an existing record instead of replacing it.
    /// </summary>
    private bool _bResendedLastPacket = false;
    /// <summary>
    /// Id of the last packet sent by the latest replay; the arrival of its response is what ends
    /// replay mode.
    /// </summary>
    private int _lastResendedProtobufId = 0;
    /// <summary>
    /// Recorded requests keyed by protobuf id, so there is at most one record per request type and
    /// a newer send of the same type replaces the older one.
    /// </summary>
    private Dictionary<int, sSendPacket> _dicSendPackets = new Dictionary<int, sSendPacket>();
    /// <summary>
    /// Gates most of the Debug.Log calls in the Req methods; a few of them log without checking it.
    /// </summary>
    public bool bPacketSendLogOn = true;

	/// <summary>
	/// All fields have initializers, so the constructor only forwards the view and the
	/// sub-operation code to ViewController.
	/// </summary>
	public P3NetworkController(View controllerView, byte subOperationCode = 2) : base(controllerView, subOperationCode)
    {
    }

    /// <summary>
    /// Drops every recorded packet and leaves replay mode; after this a replay has nothing to send
    /// until new requests are recorded.
    /// </summary>
    public void ResetSendPackets()
    {
        _dicSendPackets.Clear();
        _bResendedLastPacket = false;
        _lastResendedProtobufId = 0;
    }

    /// <summary>
    /// Returns false, changing nothing, when no packet is recorded; otherwise enters replay mode
    /// and returns true, even if every record turns out to be skipped.
    /// </summary>
    public bool ReSendLastRequest()
    {
        if (_dicSendPackets.Count == 0)
            return false;

        // Set before the SendRequest calls below so that SetLastSendRequest sees each replayed id
        // as already recorded and returns early, keeping its original sequence number and buffer
        // instead of removing and re-adding it.
        _bResendedLastPacket = true;

        // The values are copied into a list because Dictionary enumeration order is not the order
        // of recording, and only a list can be sorted.
        List<sSendPacket> list = new List<sSendPacket>();
        foreach (KeyValuePair<int, sSendPacket> pair in _dicSendPackets)
        {
            list.Add(pair.Value);
        }
        // Example: a REQ_SHOP_BUY record with sequence 3 and a REQ_HERO_LIST record with sequence
        // 5 are replayed as SHOP_BUY first, then HERO_LIST.
        list.Sort(sSendPacket.Compare);

        // Iterating the copied list rather than the dictionary matters: the SendRequest calls
        // below run code that reads _dicSendPackets while this loop is in progress.
        foreach (sSendPacket packet in list)
        {
            // A zero id marks a cleared record and has nothing to send.
            if (0 == packet.protobufId)
                continue;

            // If the connection is still down, this call takes SendRequest's disconnected path for
            // each packet instead of sending it.
            SendRequest(packet.protobufId, packet.buffer);
            // Overwritten on every pass, so after the loop it holds the id of the record with the
            // largest sequence number, which is the one whose response will end replay mode.
            _lastResendedProtobufId = packet.protobufId;
            Debug.Log(string.Format("ReSendLastRequest : {0} : {1}", packet.iSeq, (dralelor.REQ_GAME_PROTOCOL)packet.protobufId));
        }

        return true;
    }

    /// <summary>
    /// Called with each received response id; it pairs the response with a recorded request by name
    /// and removes that record, and it finishes replay mode when the final replayed request is
    /// answered.
    /// </summary>
    public void ReceivedResPacketForLastRequest(dralelor.RES_GAME_PROTOCOL recvProtobufId)
    {
        // Nothing is recorded, so there is nothing to pair and no replay to finish.
        if (_dicSendPackets.Count == 0)
            return;

        // Compares plain integer values: a response whose number equals that of
        // FRONT_GAME_PROTOCOL.REQ_PLUG_LOGIN is ignored, in line with SetLastSendRequest, which
        // never records that request.
        if((int)FRONT_GAME_PROTOCOL.REQ_PLUG_LOGIN == (int)recvProtobufId)
            return;

        // Requests and responses are paired only through their enum names, so a request type is
        // matched only if its response enum member has the same name after the prefix.
        string recvProtobufIdStr = recvProtobufId.ToString();
        string sendProtobufIdStr = string.Empty;

        foreach (KeyValuePair<int, sSendPacket> pair in _dicSendPackets)
        {
            // The stored key is cast to REQ_GAME_PROTOCOL purely to get its member name for the
            // comparison below.
            sendProtobufIdStr = ((dralelor.REQ_GAME_PROTOCOL)pair.Key).ToString();
            // Example: a key named REQ_HERO_LIST becomes HERO_LIST and a response named
            // RES_HERO_LIST becomes HERO_LIST, so they match. Replace removes every occurrence of
            // the text, not only the leading prefix.
            if (sendProtobufIdStr.Replace("REQ_", string.Empty) != recvProtobufIdStr.Replace("RES_", string.Empty))
                continue;

            _dicSendPackets[pair.Key].Reset();
            // Removing mutates the dictionary this loop is enumerating; the unconditional return
            // further down leaves before the enumerator advances again, which would otherwise
            // throw InvalidOperationException.
            _dicSendPackets.Remove(pair.Key);
            Debug.Log(string.Format("Packet pair : {0} - {1} , Left : {2}", sendProtobufIdStr, recvProtobufIdStr, _dicSendPackets.Count));

            // Only the response to the last replayed id ends the replay; responses to earlier
            // replayed packets just remove their own record here.
            if (true == _bResendedLastPacket && _lastResendedProtobufId == pair.Key)
            {
                // Wipes every remaining record as well, including recorded requests whose
                // responses have not arrived.
                ResetSendPackets();
                // Resets the counter that many Req methods raise through
                // IncreaseNetworkingEventCount before sending.
                PanelBorderMgr.Instance.ResetNetworkingEventCount();
                Debug.Log("N ReceivedResPacketForLastRequest. resend complete");
            }
            // At most one record is removed per response, even if another key would also match.
            return;
        }
    }

    /// <summary>
    /// Records a request for replay, whether it was just sent or held back because the connection
    /// was down; the dictionary keeps one record per id.
    /// </summary>
    private void SetLastSendRequest(int protobufId, byte[] buffers)
    {
        // This request type is never recorded, so ReSendLastRequest never replays it.
        if((int)FRONT_GAME_PROTOCOL.REQ_PLUG_LOGIN == protobufId)
            return;

        // A record of this type already exists, either from an earlier send or because this call
        // comes from a replay.
        if(_dicSendPackets.ContainsKey(protobufId))
        {
            // In replay mode the existing record is the one being replayed, so keeping it
            // preserves its original sequence and bytes. The same rule applies to a new request of
            // that type made while replay mode is on: it is sent, but the older record stays.
            if(true == _bResendedLastPacket)
                return;

            _dicSendPackets[protobufId].Reset();
            // Outside replay mode the older record is removed so that only the newest payload of
            // each type is replayed.
            _dicSendPackets.Remove(protobufId);
            Debug.Log(string.Format("N SetLastSendRequest : Remove : {0}, Left : {1}",
                (dralelor.REQ_GAME_PROTOCOL)protobufId, _dicSendPackets.Count));
        }


        // A fresh sequence number moves a re-sent type to the end of the replay order. Example:
        // HERO_LIST with sequence 2 and SHOP_BUY with 3, then HERO_LIST sent again with 4, replays
        // as SHOP_BUY, then HERO_LIST.
        sSendPacket packet = new sSendPacket(protobufId, buffers);
        // Add throws on a duplicate key; the branch above guarantees the key is absent here,
        // because it either removed the old record or returned.
        _dicSendPackets.Add(protobufId, packet);
        Debug.Log(string.Format("N SendLastRequest : Add : {0}, Left : {1}",
            (dralelor.REQ_GAME_PROTOCOL)protobufId, _dicSendPackets.Count));
    }

    /// <summary>
    /// The single path every Req method ends in: it sends one operation carrying the id and the
    /// bytes, then records them.
    /// </summary>
    private void SendRequest(int protobufId, byte[] buffers)
    {
			// The connection check only applies when P3GlobalDatas.bUseServer is set; otherwise
			// the operation is handed to SendOperation whatever IsConnected reports.
			if (P3GlobalDatas.bUseServer && false == IsConnected)
			{
				// The packet is recorded before disconnect handling runs, so it is already in the
				// record if that handling leads to ReSendLastRequest.
				SetLastSendRequest(protobufId, buffers);
				P3GlobalEventMgr.Instance.NProc_Disconnect();
				// Nothing is sent on this path; the packet exists only in the replay record.
				return;
			}

        // Every request uses the same Request operation code; the protobuf id in the parameters is
        // what tells the message types apart.
        OperationRequest operationRequest = new OperationRequest();
        operationRequest.OperationCode = (byte)FrontServerProtocols.Request;

        // The id and the serialized bytes travel as two entries keyed by CustomKeyCode values; the
        // id tells which protobuf type the bytes hold.
        operationRequest.Parameters = new Dictionary<byte, object>()
						        { 
						            {(byte)CustomKeyCode.protobufId, protobufId},
						            {(byte)CustomKeyCode.protobuf, buffers},
						        };

        // Arguments are passed through to the ViewController implementation as they stand.
        SendOperation(operationRequest, true, 0, true);

        // Recorded after the send, replacing any older record of the same type unless replay mode
        // is on.
        SetLastSendRequest(protobufId, buffers);
    }

    /// <summary>
    /// Builds the login message; only the Android platform takes the Android branch, so every other
    /// platform, the editor included, fills the iOS values.
    /// </summary>
    public void ReqLogin(string username, string password)
    {
        if(bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqLogin. ID : {0}, {1}", username, P3GameMgr.Instance.account.userFirstType));

        MemoryStream baseStream = new MemoryStream();
        ReqLogin protobufMessage = new ReqLogin();
        protobufMessage.id = username;
        protobufMessage.pw = password;

		// 최초 클라이언트 버전
		protobufMessage.client_version = 1101;

        // userFirstType comes from the shared account state, so that state must be set before this
        // call.
        protobufMessage.user_first_type = P3GameMgr.Instance.account.userFirstType;
        if (Application.platform == RuntimePlatform.Android)
        {
            protobufMessage.os_type = dralelor.eOSType.OS_ANDROID;
            protobufMessage.login_market = dralelor.eProviderType.PROVIDER_P3_GOOGLE_MARKET;

            // The nested object is created only on Android; on other platforms this field is left
            // unset.
            protobufMessage.only_japan_commseed = new dralelor.OnlyJapanCommSeed();
            protobufMessage.only_japan_commseed.device_uuid = Util.GetUUID();
        }
        else
        {
            protobufMessage.os_type = dralelor.eOSType.OS_IOS;
            protobufMessage.login_market = dralelor.eProviderType.PROVIDER_APPSTORE;
        }
        // SystemInfo.operatingSystem supplies the operating system description string as the
        // platform reports it.
        protobufMessage.os_version = SystemInfo.operatingSystem;
        // The user type is fixed here and does not depend on any argument.
        protobufMessage.user_type = dralelor.eUserType.USER_GUEST;
        protobufMessage.country_code = Util.GetCountryCode();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        // Unlike ReqPlugLogin, this login is recorded and can be replayed.
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_LOGIN, baseStream.ToArray());
    }

    /// <summary>
    /// Sends a ReqUserInfo with no fields set; there is no log and no networking event count for
    /// this request.
    /// </summary>
    public void ReqUserInfo()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqUserInfo protobufMessage = new ReqUserInfo();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_INFO, baseStream.ToArray());
    }

    public void ReqBaseTable(int type)
    {
        // The counter is raised with an empty message text.
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(string.Empty, false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("ReqBaseTable : " + (dralelor.eBaseTableType)type);

        MemoryStream baseStream = new MemoryStream();

        ReqBaseTable protobufMessage = new ReqBaseTable();
        // The integer is cast to eBaseTableType without a range check, so any value is sent as
        // given.
        protobufMessage.type = (dralelor.eBaseTableType)type;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);

        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_BASE_TABLE, baseStream.ToArray());
    }

    /// <summary>
    /// Builds the same platform split as ReqLogin, but fills download_market instead of
    /// login_market, sets the country code before the branch and sends no client version.
    /// </summary>
    public void ReqCreateUser(string Id, string Pw)
    {
        if(bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqCreateUser. ID : {0}, {1}", Id, P3GameMgr.Instance.account.userFirstType));

        MemoryStream baseStream = new MemoryStream();

        ReqCreateUser protobufMessage = new ReqCreateUser();
        protobufMessage.id = Id;
        protobufMessage.pw = Pw;

        protobufMessage.country_code = Util.GetCountryCode();

        // Read from the shared account state, as in ReqLogin.
        protobufMessage.user_first_type = P3GameMgr.Instance.account.userFirstType;
        if (Application.platform == RuntimePlatform.Android)
        {
            protobufMessage.os_type = dralelor.eOSType.OS_ANDROID;
            protobufMessage.download_market = dralelor.eProviderType.PROVIDER_P3_GOOGLE_MARKET;

            // As in ReqLogin, only Android creates this nested object and sets the device id.
            protobufMessage.only_japan_commseed = new dralelor.OnlyJapanCommSeed();
            protobufMessage.only_japan_commseed.device_uuid = Util.GetUUID();
        }
        else
        {
            protobufMessage.os_type = dralelor.eOSType.OS_IOS;
            protobufMessage.download_market = dralelor.eProviderType.PROVIDER_APPSTORE;
        }
        protobufMessage.os_version = SystemInfo.operatingSystem;
        // Fixed to the guest type regardless of the id and password supplied.
        protobufMessage.user_type = dralelor.eUserType.USER_GUEST;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CREATE_USER, baseStream.ToArray());
    }

    /// <summary>
    /// The three tutorial branches differ only in what they log; the message sent is built the same
    /// way in every case.
    /// </summary>
    public void ReqElementSummon(int element, bool is_free, int count)
    {
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon)
        {
            if (bPacketSendLogOn)
                Debug.Log(string.Format("NSend ReqElementSummon. Tutorial. {0}", element));
        }
        else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
        {
            if (bPacketSendLogOn)
                Debug.Log(string.Format("NSend ReqElementSummon. Tutorial2. {0}", element));
        }
        else
        {
            if (bPacketSendLogOn)
                Debug.Log(string.Format("NSend ReqElementSummon. {0} x {1},  free:{2}", (element == 0) ? "Jewel" : ((eElement)element).ToString(), count, is_free));
        }

        MemoryStream baseStream = new MemoryStream();

        ReqElementSummon protobufMessage = new ReqElementSummon();
        protobufMessage.is_free = is_free;

        // The element is repeated count times: element 2 with count 3 gives the list [2, 2, 2],
        // and a count of 0 or less leaves the list empty.
        for (int i = 0; i < count; ++i)
            protobufMessage.element.Add((dralelor.eElement)element);

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ELEMENT_SUMMON, baseStream.ToArray());
    }

    public void ReqInventoryList()
    {
        // Raising the counter before sending keeps it in step with the reset done after a
        // completed replay.
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("인벤토리 정보 받는 중...", "인벤토리 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqInventoryList");

        MemoryStream baseStream = new MemoryStream();

        ReqInventoryList protobufMessage = new ReqInventoryList();
        // temp is the only field set on this message.
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_INVENTORY_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the item and the hero it is used on; the counter is raised before the send.
    /// </summary>
    public void ReqInventoryItemUse(long itemSN, long heroSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("아이템 사용 요청 중...","아이템 사용 요청 중..."), false);
        if (bPacketSendLogOn)
            Debug.Log("NSend ReqInventoryItemUse");

        MemoryStream baseStream = new MemoryStream();

        ReqInventoryItemUse protobufMessage = new ReqInventoryItemUse();
        protobufMessage.item_sn = itemSN;
        protobufMessage.hero_sn = heroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_INVENTORY_ITEM_USE, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the networking counter and sends a ReqGameLogin with only temp set; ReqGameLoading
    /// below uses the same text for its counter.
    /// </summary>
    public void ReqGameLogin()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("로그인 중...", "로그인 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqGameLogin");

        MemoryStream baseStream = new MemoryStream();

        ReqGameLogin protobufMessage = new ReqGameLogin();
        protobufMessage.temp = 1;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GAME_LOGIN, baseStream.ToArray());
    }

    /// <summary>
    /// Same pattern as ReqGameLogin with its own message type and protocol id.
    /// </summary>
    public void ReqGameLoading()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("로그인 중...", "로그인 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqGameLoading");

        MemoryStream baseStream = new MemoryStream();

        ReqGameLoading protobufMessage = new ReqGameLoading();
        protobufMessage.temp = 1;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GAME_LOADING, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter, logs when enabled and sends a hero list request with only temp set.
    /// </summary>
    public void ReqHeroList()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 정보 받는 중...", "영웅 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqHeroList");

        MemoryStream baseStream = new MemoryStream();

        ReqHeroList protobufMessage = new ReqHeroList();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_LIST, baseStream.ToArray());
    }

    public void ReqChangeHero(long heroSN)
    {
    }

    /// <summary>
    /// No counter and no log: the shop list request is sent and recorded silently.
    /// </summary>
    public void ReqShopList()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqShopList protobufMessage = new ReqShopList();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the shop index as given; no counter is raised for this purchase.
    /// </summary>
    public void ReqShopBuy(int shopIndex)
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqShopBuy : {0}", shopIndex));

        MemoryStream baseStream = new MemoryStream();

        ReqShopBuy protobufMessage = new ReqShopBuy();
        protobufMessage.shop_index = shopIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_BUY, baseStream.ToArray());
    }

    /// <summary>
    /// Requests a purchase key from the game server for the given store and product before the
    /// store purchase itself.
    /// </summary>
    public void ReqShopInappBuyKey(dralelor.eProviderType providerType, string productID)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("게임서버에 결제 키 요청중...", "게임 서버에서 결제 키 요청 중..."), false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqShopInappBuyKey : {0} ({1})", productID, providerType));

        MemoryStream baseStream = new MemoryStream();


        ReqShopInappBuyKey protobufMessage = new ReqShopInappBuyKey();
        protobufMessage.provider_type = providerType;
        protobufMessage.product_id = productID;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_INAPP_BUY_KEY, baseStream.ToArray());
    }

    /// <summary>
    /// Reports a completed store purchase; buyResult supplies the receipt, package name and order
    /// id, so it must not be null.
    /// </summary>
    public void ReqShopInappBuy(dralelor.eProviderType providerType, string productID
        , GooglePurchaseTemplate buyResult, string payload, bool isMoreIOS61)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("게임서버에 결제 상품 지급 요청중...", "게임 서버에 결제 상품 지급 요청 중..."), false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("{0} : {1} ({2})", "ReqShopInappBuy", productID, providerType));

        MemoryStream baseStream = new MemoryStream();

        ReqShopInappBuy protobufMessage = new ReqShopInappBuy();
        protobufMessage.provider_type = providerType;
        protobufMessage.product_id = productID;
        protobufMessage.receipt = buyResult.receipt;
        protobufMessage.payload = payload;
        protobufMessage.is_more_ios61 = isMoreIOS61;

        protobufMessage.app_code = buyResult.packageName;
        // These two fields are fixed literals rather than values taken from the purchase result.
        protobufMessage.is_test_pay = 0;
        protobufMessage.tracking_code = "none";
        protobufMessage.order_id = buyResult.orderId;
        protobufMessage.country_code = Util.GetCountryCode();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_INAPP_BUY, baseStream.ToArray());
    }

    /// <summary>
    /// Reports consumption of a purchased product using the receipt and payload passed in directly.
    /// </summary>
    public void ReqShopInappBuyConsume(dralelor.eProviderType providerType, string productID, string receipt, string payload)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("게임서버에 결제 상품 소모 요청중...", "게임 서버에 결제 상품 소모 요청 중..."), false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("{0} : {1} ({2}) {3}", this.GetType().Name, productID, providerType, receipt));

        MemoryStream baseStream = new MemoryStream();

        ReqShopInappBuyConsume protobufMessage = new ReqShopInappBuyConsume();
        protobufMessage.provider_type = providerType;
        protobufMessage.product_id = productID;
        protobufMessage.receipt = receipt;
        protobufMessage.payload = payload;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_INAPP_BUY_CONSUME, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the item code, count and serial for a sale; the counter is raised first.
    /// </summary>
    public void ReqShopSell(int itemCode, int itemCount, long itemSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("아이템 판매 요청중...", "아이템 판매 요청 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqShopSell. Item:{0},{1},{2}", itemSN, itemCode, itemCount));

        MemoryStream baseStream = new MemoryStream();

        ReqShopSell protobufMessage = new ReqShopSell();
        protobufMessage.item_code = itemCode;
        protobufMessage.item_count = itemCount;
        protobufMessage.item_sn = itemSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SHOP_SELL, baseStream.ToArray());
    }

    public void ReqHeroItemList()
    {
    }

    public void ReqHeroItemUse(int heroItemIndex)
    {
    }

    /// <summary>
    /// The slot index is cast straight to eEquipSlot without checking its range.
    /// </summary>
    public void ReqCraft(int craftCode, bool isCash, long heroSN, int slot)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqCraft protobufMessage = new ReqCraft();
        protobufMessage.craft_code = craftCode;
        protobufMessage.is_cash = isCash;
        protobufMessage.hero_sn = heroSN;
        protobufMessage.slot = (dralelor.eEquipSlot)slot;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CRAFT, baseStream.ToArray());
    }

    /// <summary>
    /// Same unchecked slot cast as ReqCraft; the hero, item and cash flag go into the message as
    /// given.
    /// </summary>
    public void ReqEnchant(long heroSN, long itemSN, int slot, bool isCash)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqEnchant protobufMessage = new ReqEnchant();
        protobufMessage.is_cash = isCash;
        protobufMessage.item_sn = itemSN;
        protobufMessage.slot = (dralelor.eEquipSlot)slot;
        protobufMessage.hero_sn = heroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero and the material hero; no counter or log for this request.
    /// </summary>
    public void ReqHeroElementEnchant(long heroSN, long materialHeroSN)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqHeroElementEnchant protobufMessage = new ReqHeroElementEnchant();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.material_hero_sn = materialHeroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_ELEMENT_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter, logs the hero and enchant stone index, then sends both.
    /// </summary>
    public void ReqHeroEnchant(long heroSN, int enchant_stone_index)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 강화 중...", "영웅 강화 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqHeroEnchant. SN:{0}, By:{1}", heroSN, enchant_stone_index));

        MemoryStream baseStream = new MemoryStream();

        ReqHeroEnchant protobufMessage = new ReqHeroEnchant();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.enchant_stone_index = enchant_stone_index;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero and the supporter serial with no counter and no log.
    /// </summary>
    public void ReqSkillSupport(long heroSN, long supporterSN)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqSkillSupport protobufMessage = new ReqSkillSupport();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.supporter_sn = supporterSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SKILL_SUPPORT, baseStream.ToArray());
    }

    /// <summary>
    /// The message always carries five party entries: a leading one with serial 0 and FORWARD
    /// formation, then members 1 to 4 in argument order.
    /// </summary>
    public void ReqSetParty(int partyNo, long member1, long member2, long member3, long member4,
         int member1Formation, int member2Formation, int member3Formation, int member4Formation)
    {
		        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend : ReqSetParty : {0} : {1},{2},{3},{4} {5},{6},{7},{8}", partyNo, member1, member2, member3, member4, member1Formation, member2Formation, member3Formation, member4Formation));

        MemoryStream baseStream = new MemoryStream();

        ReqSetParty protobufMessage = new ReqSetParty();
        protobufMessage.party_no = partyNo;

        // The leading entry is built from constants, not from any argument.
        dralelor.HeroSimpleParty player = new dralelor.HeroSimpleParty();
        player.sn = 0;
        player.ePartyFormation = dralelor.ePartyFormation.FORWARD;
        protobufMessage.info.Add(player);

        dralelor.HeroSimpleParty hero1 = new dralelor.HeroSimpleParty();
        hero1.sn = member1;
        // Formation integers are cast to ePartyFormation without range checks; member 1 with
        // formation 1 is sent as entry 2 holding those values.
        hero1.ePartyFormation = (dralelor.ePartyFormation)member1Formation;
        protobufMessage.info.Add(hero1);

        dralelor.HeroSimpleParty hero2 = new dralelor.HeroSimpleParty();
        hero2.sn = member2;
        hero2.ePartyFormation = (dralelor.ePartyFormation)member2Formation;
        protobufMessage.info.Add(hero2);

        dralelor.HeroSimpleParty hero3 = new dralelor.HeroSimpleParty();
        hero3.sn = member3;
        hero3.ePartyFormation = (dralelor.ePartyFormation)member3Formation;
        protobufMessage.info.Add(hero3);

        dralelor.HeroSimpleParty hero4 = new dralelor.HeroSimpleParty();
        hero4.sn = member4;
        hero4.ePartyFormation = (dralelor.ePartyFormation)member4Formation;
        protobufMessage.info.Add(hero4);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SET_PARTY, baseStream.ToArray());
    }

    /// <summary>
    /// Sends a ReqBpUp with only temp set, with no counter and no log.
    /// </summary>
    public void ReqBpUp()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqBpUp protobufMessage = new ReqBpUp();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_BP_UP, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends a ReqSpUp with only temp set.
    /// </summary>
    public void ReqSpUp()
    {
        if(bPacketSendLogOn)
            Debug.Log("NSend ReqSpUp");

        MemoryStream baseStream = new MemoryStream();

        ReqSpUp protobufMessage = new ReqSpUp();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SP_UP, baseStream.ToArray());
    }

    /// <summary>
    /// The request is sent only when the cleared floor value in slot 1 of aClearedMaxFloor is at
    /// least 25; below that, nothing is sent or recorded.
    /// </summary>
    public void ReqPpUp()
    {
        // The stored value is cast to int before the comparison.
        int floor = (int)P3GameMgr.Instance.aClearedMaxFloor[1];
        if (floor >= 25)
        {
            MemoryStream baseStream = new MemoryStream();

            ReqPpUp protobufMessage = new ReqPpUp();
            protobufMessage.temp = 1;
            P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
            SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PP_UP, baseStream.ToArray());
        }
    }

    /// <summary>
    /// Sends the target hero and the serials of the heroes consumed by the level-up; only the
    /// logging depends on the tutorial state.
    /// </summary>
    public void ReqHeroLevelUp(long heroSN, ArrayList resourceHeroList)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 성장 중...", "영웅 성장 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
        {
            if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp)
                Debug.Log(string.Format("NSend ReqHeroLevelUp. Tutorial 1. heroSN:{0}, resourceHeroListCount:{1}", heroSN, resourceHeroList.Count));
            else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp2)
                Debug.Log(string.Format("NSend ReqHeroLevelUp. Tutorial 2. heroSN:{0}, resourceHeroListCount:{1}", heroSN, resourceHeroList.Count));
            else
                Debug.Log(string.Format("NSend ReqHeroLevelUp. heroSN:{0}, resourceHeroListCount:{1}", heroSN, resourceHeroList.Count));
        }

        MemoryStream baseStream = new MemoryStream();

        ReqHeroLevelUp protobufMessage = new ReqHeroLevelUp();
        protobufMessage.hero_sn = heroSN;

        // Each element must be a boxed long; unboxing a boxed int with (long) throws
        // InvalidCastException.
        for (int i = 0; i < resourceHeroList.Count; i++)
            protobufMessage.resource_hero_sn.Add((long)resourceHeroList[i]);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_LEVEL_UP, baseStream.ToArray());
    }

    /// <summary>
    /// Equips an item; the tutorial check changes only the log text.
    /// </summary>
    public void ReqItemEquip(long heroSN, long itemSN, int slot)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("장비 장착 중...", "장비 장착 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
        {
            if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.ItemEquipForEnchant)
                Debug.Log(string.Format("NSend : ReqItemEquip Tutorial : HeroSN:{0}, Slot:{1}, ItemSN:{2}", heroSN, slot, itemSN));
            else
                Debug.Log(string.Format("NSend : ReqItemEquip : HeroSN:{0}, Slot:{1}, ItemSN:{2}", heroSN, slot, itemSN));
        }

        MemoryStream baseStream = new MemoryStream();

        ReqItemEquip protobufMessage = new ReqItemEquip();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.item_sn = itemSN;
        // Unchecked integer-to-eEquipSlot cast, as in the other slot-based requests.
        protobufMessage.slot = (dralelor.eEquipSlot)slot;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ITEM_EQUIP, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero and the slot to clear; no item serial is needed.
    /// </summary>
    public void ReqItemUnEquip(long heroSN, int slot)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("장비 해제 중...", "장비 해제 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend : ReqItemUnEquip : HeroSN:{0}, Slot:{1}", heroSN, slot));

        MemoryStream baseStream = new MemoryStream();

        ReqItemUnEquip protobufMessage = new ReqItemUnEquip();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.slot = (dralelor.eEquipSlot)slot;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ITEM_UNEQUIP, baseStream.ToArray());
    }

    /// <summary>
    /// Builds the plug login message; SetLastSendRequest never records this id, so it is not
    /// replayed after a disconnect.
    /// </summary>
    public void ReqPlugLogin(string username, string password, string sessionKey)
    {
        if(bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqPlugLogin. ID : {0}", username));

        MemoryStream baseStream = new MemoryStream();
        ReqPlugLogin protobufMessage = new ReqPlugLogin();
        protobufMessage.id = username;
        protobufMessage.pw = password;

        protobufMessage.client_version = 1101;
        protobufMessage.user_first_type = P3GameMgr.Instance.account.userFirstType;

        // Unlike ReqLogin, the nested object is filled on every platform and also carries the
        // account's userNo.
        protobufMessage.only_japan_commseed = new dralelor.OnlyJapanCommSeed();
        protobufMessage.only_japan_commseed.device_uuid = Util.GetUUID();
        // The cast to string requires userNo to hold a string or null; any other type throws
        // InvalidCastException.
        protobufMessage.only_japan_commseed.user_no = (string)P3GameMgr.Instance.account.userNo;
        
        // No OS type or market is set for this login, only the guest user type and the country
        // code.
        protobufMessage.user_type = dralelor.eUserType.USER_GUEST;
        protobufMessage.country_code = Util.GetCountryCode();

        protobufMessage.session_key = sessionKey;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PLUG_LOGIN, baseStream.ToArray());
    }

    /// <summary>
    /// The integer type is cast to eCheat without a check and sent with the add flag and value.
    /// </summary>
    public void ReqCheat(bool is_add, int type, int value)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqCheat protobufMessage = new ReqCheat();
        protobufMessage.is_add = is_add;
        protobufMessage.type = (dralelor.eCheat)type;
        protobufMessage.value = value;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHEAT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends a ReqRevival with no fields set.
    /// </summary>
    public void ReqRevival()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqRevival protobufMessage = new ReqRevival();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_REVIVAL, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the floor and its bit flag value exactly as passed.
    /// </summary>
    public void ReqMissionComplete(int floor, int bitFlag)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqMissionComplete protobufMessage = new ReqMissionComplete();
        protobufMessage.floor = floor;
        protobufMessage.bit_flag = bitFlag;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_MISSION_COMPLETE, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends the party number as given.
    /// </summary>
    public void ReqPartyInfo(int partyNo)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("파티 정보 받는 중...", "파티 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqPartyInfo : " + partyNo);

        MemoryStream baseStream = new MemoryStream();

        ReqPartyInfo protobufMessage = new ReqPartyInfo();
        protobufMessage.party_no = partyNo;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PARTY_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the party number with no counter and no log.
    /// </summary>
    public void ReqSelectParty(int partyNo)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqSelectParty protobufMessage = new ReqSelectParty();
        protobufMessage.party_no = partyNo;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SELECT_PARTY, baseStream.ToArray());
    }

    /// <summary>
    /// Sends only the hero serial.
    /// </summary>
    public void ReqTryHeroLevelUp(long heroSN)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqTryHeroLevelUp protobufMessage = new ReqTryHeroLevelUp();
        protobufMessage.hero_sn = heroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_TRY_HERO_LEVELUP, baseStream.ToArray());
    }

    /// <summary>
    /// Sends a ReqDpUp with no fields set.
    /// </summary>
    public void ReqDpUp()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDpUp protobufMessage = new ReqDpUp();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DP_UP, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero to evolve and its material heroes; during either evolution tutorial the
    /// dictionary passed in is not read.
    /// </summary>
    public void ReqHeroEvolution(long heroSN, Dictionary<long, P3Character> dicMaterialHeros)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 진화 중...", "영웅 진화 중..."), false);

        if(bPacketSendLogOn)
        {
            if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1)
                Debug.Log(string.Format("NSend ReqHeroEvolution Tutorial1. {0} -> {1}", heroSN, dicMaterialHeros.Count));
            else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2)
                Debug.Log(string.Format("NSend ReqHeroEvolution Tutorial2. {0} -> {1}", heroSN, dicMaterialHeros.Count));
            else
                Debug.Log(string.Format("NSend ReqHeroEvolution. {0} -> {1}", heroSN, dicMaterialHeros.Count));
        }
            

        MemoryStream baseStream = new MemoryStream();

        ReqHeroEvolution protobufMessage = new ReqHeroEvolution();
        protobufMessage.hero_sn = heroSN;

        if (true == PanelTutorialMgr.isRunning &&
            (PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 || PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2))     // NOTE: 영웅 진화 튜토리얼 인지 검사, 튜토리얼에서는 강제 진화를 진행한다
        {
            // A single 0 replaces the real material list.
            protobufMessage.material_hero_sn.Add(0);
        }
        else
        {
            // Material serials come from each value's iSN, not from the dictionary keys.
            foreach (P3Character materialHero in dicMaterialHeros.Values)
                protobufMessage.material_hero_sn.Add(materialHero.iSN);
        }

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_EVOLUTION, baseStream.ToArray());
    }

    /// <summary>
    /// The counter message depends on the tab; a tab value outside the three cases raises no
    /// counter but is still sent.
    /// </summary>
    public void ReqFriendList(int tab)
    {
        switch ((dralelor.eFriendTab)tab)
        {
            case dralelor.eFriendTab.FRIEND_LIST:
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구 정보를 받는 중...", "친구 정보를 받는 중..."), false);
                break;
            case dralelor.eFriendTab.FRIEND_ACCEPT_LIST:
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구 요청 정보를 받는 중...", "친구 요청 정보를 받는 중..."), false);
                break;
            case dralelor.eFriendTab.PVP_INVITE:
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("게임 초대 정보를 받는 중...", "PVP 초대 정보를 받는 중..."), false);
                break;
        }

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqFriendList." + (dralelor.eFriendTab)tab);

        MemoryStream baseStream = new MemoryStream();

        ReqFriendList protobufMessage = new ReqFriendList();
        // The integer is cast to eFriendTab without a range check.
        protobufMessage.tab = (dralelor.eFriendTab)tab;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the friend serial with no counter and no log.
    /// </summary>
    public void ReqFriendSendDP(long friendSN)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqFriendSendDP protobufMessage = new ReqFriendSendDP();
        protobufMessage.friend_sn = friendSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_SEND_DP, baseStream.ToArray());
    }

    /// <summary>
    /// isPVP defaults to false, so ordinary visits need only the friend serial.
    /// </summary>
    public void ReqFriendVisit(long friendSN, bool isPVP = false)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구에게 방문 요청 중...", "친구에게 방문 요청 중..."), false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqFriendVisit. UserSN:{0}", friendSN));

		        MemoryStream baseStream = new MemoryStream();

        ReqFriendVisit protobufMessage = new ReqFriendVisit();
        protobufMessage.friend_sn = friendSN;
        protobufMessage.is_pvp = isPVP;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_VISIT, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends both the friend and the friend's hero serial.
    /// </summary>
    public void ReqFriendHeroInfo(long friendSN, long friendHeroSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구 영웅 정보를 요청 중...", "친구 영웅 정보를 요청 중..."), false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqFriendHeroInfo. friendSN:{0}, friendHeroSN:{1}", friendSN, friendHeroSN));

        MemoryStream baseStream = new MemoryStream();

        ReqFriendHeroInfo protobufMessage = new ReqFriendHeroInfo();
        protobufMessage.friend_sn = friendSN;
        protobufMessage.friend_hero_sn = friendHeroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_HERO_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Logs whether or not bPacketSendLogOn is set; partyNo defaults to 0.
    /// </summary>
    public void ReqFriendPartyInfo(long friendSN, int partyNo = 0)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구 파티 정보를 요청 중...", "친구 파티 정보를 요청 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        Debug.Log(string.Format("NSend ReqFriendPartyInfo. friendSN:{0}, partyNo:{1}", friendSN, partyNo));

        MemoryStream baseStream = new MemoryStream();

        ReqFriendPartyInfo protobufMessage = new ReqFriendPartyInfo();
        protobufMessage.friend_sn = friendSN;
        protobufMessage.party_no = partyNo;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_PARTY_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Requests count posts starting at startPostSN; this log is also unconditional.
    /// </summary>
    public void ReqPostList(long startPostSN, int count)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("우편함을 확인 중...", "우편함을 확인 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        Debug.Log(string.Format("NSend ReqPostList. {0}, {1}", startPostSN, count));

        MemoryStream baseStream = new MemoryStream();

        ReqPostList protobufMessage = new ReqPostList();
        protobufMessage.post_sn = startPostSN;
        protobufMessage.count = count;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_POST_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// iJobIndex defaults to 0 and is sent with the post serial.
    /// </summary>
    public void ReqPostTake(long postSN, int iJobIndex = 0)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("우편물을 수령 중...", "우편물을 수령 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        Debug.Log(string.Format("NSend ReqPostTake. postSN:{0}, jobIndex:{1}", postSN, iJobIndex));

        MemoryStream baseStream = new MemoryStream();

        ReqPostTake protobufMessage = new ReqPostTake();
        protobufMessage.post_sn = postSN;
        protobufMessage.job_index = iJobIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_POST_TAKE, baseStream.ToArray());
    }

    /// <summary>
    /// AddRange copies every serial in list order; an empty list sends an empty request.
    /// </summary>
    public void ReqPostTakeGroup(List<long> listPostSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("우편물을 수령 중...", "우편물을 수령 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        Debug.Log(string.Format("NSend ReqPostTakeGroup. post count:{0}", listPostSN.Count));

        MemoryStream baseStream = new MemoryStream();

        ReqPostTakeGroup protobufMessage = new ReqPostTakeGroup();
        protobufMessage.post_sn.AddRange(listPostSN);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_POST_TAKE_GROUP, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty count request and always logs.
    /// </summary>
    public void ReqPostCount()
    {
        Debug.Log("NSend ReqPostCount.");

        MemoryStream baseStream = new MemoryStream();

        ReqPostCount protobufMessage = new ReqPostCount();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_POST_COUNT, baseStream.ToArray());
    }

    /// <summary>
    /// Both integer types are cast to their GM enums without checks; the nickname and message are
    /// sent as given.
    /// </summary>
    public void ReqGMTool(int toolType, int giveType, int giveCode, int giveCount, string toUserNick, string message)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGMTool protobufMessage = new ReqGMTool();
        protobufMessage.tool_type = (dralelor.eGMToolType)toolType;
        protobufMessage.give_type = (dralelor.eGMGiveType)giveType;
        protobufMessage.give_code = giveCode;
        protobufMessage.give_count = giveCount;
        protobufMessage.to_user_nick = toUserNick;
        protobufMessage.message = message;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);

        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GM_TOOL, baseStream.ToArray());
    }

    /// <summary>
    /// Always logs and sends an empty level-up request.
    /// </summary>
    public void ReqUserLevelUp()
    {
        Debug.Log("NSend ReqUserLevelUp.");

        MemoryStream baseStream = new MemoryStream();

        ReqUserLevelUp protobufMessage = new ReqUserLevelUp();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_LEVEL_UP, baseStream.ToArray());
    }

    /// <summary>
    /// The tower type is read from P3GlobalDatas.currTowerType, not passed in, so that value must
    /// be current before this call.
    /// </summary>
    public void ReqDungeonFloorUp(int nextFloor, int nextSubFloor)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorUp protobufMessage = new ReqDungeonFloorUp();
        protobufMessage.next_floor = nextFloor;
        protobufMessage.next_sub_floor = nextSubFloor;
        protobufMessage.type = P3GlobalDatas.currTowerType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_UP, baseStream.ToArray());
    }

    /// <summary>
    /// Enters a floor with its sub-floor, the friend whose help is used and the weekly hero flag.
    /// </summary>
    public void ReqDungeonFloorIn(int towerType, int MainFloor, int subFloor, long friendSN, bool isWeekHero)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorIn protobufMessage = new ReqDungeonFloorIn();
        protobufMessage.tower_type = (dralelor.eTowerType)towerType;
        protobufMessage.floor = MainFloor;
        protobufMessage.sub_floor = subFloor;
        protobufMessage.friend_sn = friendSN;
        protobufMessage.is_week_hero = isWeekHero;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_IN, baseStream.ToArray());
    }

    /// <summary>
    /// Same as ReqDungeonFloorIn but without a sub-floor and under its own protocol id.
    /// </summary>
    public void ReqDungeonFloorInNew(int towerType, int MainFloor, long friendSN, bool isWeekHero)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorInNew protobufMessage = new ReqDungeonFloorInNew();
        protobufMessage.tower_type = (dralelor.eTowerType)towerType;
        protobufMessage.floor = MainFloor;
        protobufMessage.friend_sn = friendSN;
        protobufMessage.is_week_hero = isWeekHero;

	    P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_IN_NEW, baseStream.ToArray());
    }

    /// <summary>
    /// Only the counter text depends on the tower type; any type not listed uses the default text
    /// with towerAreaType appended as a number.
    /// </summary>
    public void ReqDungeonFloorList(int towerType, int towerAreaType)
    {
        switch (towerType)
        {
            case (int)eTowerType.eTowerType_EssenceDungeon:
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("정수 던전 정보 받는 중...", "정수 던전 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자
                break;
            case (int)eTowerType.eTowerType_SoulDungeon:
				PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영혼 던전 정보 받는 중...", "영혼 던전 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자
                break;
            case (int)eTowerType.eTowerType_EquipDungeon:
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("장비 던전 정보 받는 중...", "장비 던전 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자
                break;
            default:
                // Example: area type 3 appends the digit 3 to the default text.
                PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("스토리 던전 정보 받는 중...", "스토리 던전 정보 받는 중...") + towerAreaType, false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자
                break;
        }

        if(bPacketSendLogOn)
            Debug.Log(string.Format("NSend ReqDungeonFloorList {0} {1}", towerType, towerAreaType));

        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorList protobufMessage = new ReqDungeonFloorList();
        // Both integers are cast to their tower enums without range checks.
        protobufMessage.tower_type = (dralelor.eTowerType)towerType;
        protobufMessage.tower_area_type = (dralelor.eTowerAreaType)towerAreaType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Starts a battle on the clicked block and stamps it with the current time.
    /// </summary>
    public void ReqDungeonBattleStart(int clickBlockNo)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBattleStart protobufMessage = new ReqDungeonBattleStart();
        protobufMessage.monster_block_no = clickBlockNo;
        // Util.GetDateTimeNowByServer supplies the time, and Ticks turns it into 100-nanosecond
        // units.
        protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_START, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the clicked block, the item type and code, and every block in the drag path.
    /// </summary>
    public void ReqDungeonGetItem(int clickBlockNo, int itemType, int itemCode, ArrayList dragBlockList)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonGetItem protobufMessage = new ReqDungeonGetItem();
        protobufMessage.item_block_no = clickBlockNo;
        protobufMessage.item_type = itemType;
        protobufMessage.item_code = itemCode;
        for (int i = 0; i < dragBlockList.Count; i++)
        {
            // Each element must be a boxed int, or the unboxing cast throws.
            protobufMessage.drag_block_no.Add((int)dragBlockList[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_GET_ITEM, baseStream.ToArray());
    }

    /// <summary>
    /// Sends only the clicked block number.
    /// </summary>
    public void ReqDungeonBlockOpen(int clickBlockNo)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBlockOpen protobufMessage = new ReqDungeonBlockOpen();
        protobufMessage.click_block_no = clickBlockNo;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BLOCK_OPEN, baseStream.ToArray());
    }

    /// <summary>
    /// Sends only the win flag.
    /// </summary>
    public void ReqDungeonBattleEnd(bool is_win)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBattleEnd protobufMessage = new ReqDungeonBattleEnd();
        protobufMessage.is_win = is_win;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_END, baseStream.ToArray());
    }

    /// <summary>
    /// Each chest entry must be a boxed int; entries are sent in list order.
    /// </summary>
    public void ReqDungeonFloorResult(ArrayList chest)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorResult protobufMessage = new ReqDungeonFloorResult();
        for (int i = 0; i < chest.Count; i++)
        {
            protobufMessage.treasure_box.Add((int)chest[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// The item type already arrives as the wire enum, so no cast is needed.
    /// </summary>
    public void ReqDungeonUseItem(dralelor.eDungeonUseItemType useItemType)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonUseItem protobufMessage = new ReqDungeonUseItem();
        protobufMessage.type = useItemType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_USE_ITEM, baseStream.ToArray());
    }

    /// <summary>
    /// The time is either the given timestamp passed through Util.GetDateTimeNowByServer or the
    /// current one, chosen by usingTimeStamp.
    /// </summary>
    public void ReqDungeonMemberStatus(ArrayList heroList, bool usingTimeStamp, System.DateTime timeStamp)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonMemberStatus protobufMessage = new ReqDungeonMemberStatus();
        if (usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < heroList.Count; i++)
        {
            // Each element must be a BattleStateSimple, or the cast throws.
            protobufMessage.state.Add((BattleStateSimple)heroList[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_MEMBER_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Same structure as ReqDungeonMemberStatus, with monster states under a different protocol id.
    /// </summary>
    public void ReqDungeonMonsterStatus(ArrayList monsterList, bool usingTimeStamp, System.DateTime timeStamp)
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonMonsterStatus protobufMessage = new ReqDungeonMonsterStatus();
        if(usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < monsterList.Count; i++)
        {
            protobufMessage.state.Add((BattleStateSimple)monsterList[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_MONSTER_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty floor-out request.
    /// </summary>
    public void ReqDungeonFloorOut()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorOut protobufMessage = new ReqDungeonFloorOut();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_OUT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty map restore request.
    /// </summary>
    public void ReqDungeonRestoreMap()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonRestoreMap protobufMessage = new ReqDungeonRestoreMap();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_RESTORE_MAP, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty group level-up request; no hero list is attached.
    /// </summary>
    public void ReqHeroLevelUpGroup()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqHeroLevelUpGroup protobufMessage = new ReqHeroLevelUpGroup();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_LEVEL_UP_GROUP, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter, logs when enabled and sends an empty list request.
    /// </summary>
    public void ReqBossList()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("현상수배 정보 받는 중...", "현상수배 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqBossList");

        MemoryStream baseStream = new MemoryStream();

        ReqBossList protobufMessage = new ReqBossList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_BOSS_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty boss summon request.
    /// </summary>
    public void ReqSummonBoss()
    {
        if(bPacketSendLogOn)
            Debug.Log("NSend ReqSummonBoss");

        MemoryStream baseStream = new MemoryStream();

        ReqSummonBoss protobufMessage = new ReqSummonBoss();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUMMON_BOSS, baseStream.ToArray());
    }

    /// <summary>
    /// The tower type is taken as the wire enum and set directly.
    /// </summary>
    public void ReqAssistList(eTowerType towerType)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("정보 중...", "용병 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log("NSend ReqAssistList");

        MemoryStream baseStream = new MemoryStream();

        ReqAssistList protobufMessage = new ReqAssistList();
		protobufMessage.tower_type = towerType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ASSIST_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the friend serial and the weekly hero flag.
    /// </summary>
    public void ReqAssistFriend(long friendSN, bool isWeekHero)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqAssistFriend protobufMessage = new ReqAssistFriend();
        protobufMessage.friend_sn = friendSN;
        protobufMessage.is_week_hero = isWeekHero;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ASSIST_FRIEND, baseStream.ToArray());
    }

    /// <summary>
    /// The time value is sent unchanged; the caller supplies it in DateTime ticks.
    /// </summary>
    public void ReqReservedSkill(long reserved_time)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqReservedSkill protobufMessage = new ReqReservedSkill();
        protobufMessage.reserved_time = reserved_time;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_RESERVED_SKILL, baseStream.ToArray());
    }

    /// <summary>
    /// Same as ReqReservedSkill under the PvP protocol id; the log converts the ticks to a
    /// DateTime.
    /// </summary>
    public void ReqPvPReservedSkill(long reserved_time)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqPvPReservedSkill protobufMessage = new ReqPvPReservedSkill();
        protobufMessage.reserved_time = reserved_time;

        Debug.Log("ReqPvPReservedSkill req.time : " + new System.DateTime(reserved_time) + " req.reserved_time : " + new System.DateTime(reserved_time));
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_RESERVED_SKILL, baseStream.ToArray());
    }

    /// <summary>
    /// Same as ReqReservedSkill under the super boss protocol id.
    /// </summary>
    public void ReqSuperBossReservedSkill(long reserved_time)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossReservedSkill protobufMessage = new ReqSuperBossReservedSkill();
        protobufMessage.reserved_time = reserved_time;

        Debug.Log("ReqSuperBossReservedSkill req.time : " + new System.DateTime(reserved_time) + " req.reserved_time : " + new System.DateTime(reserved_time));
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_RESERVED_SKILL, baseStream.ToArray());
    }

    /// <summary>
    /// Builds a skill use with four target lists; every hero list element must be a boxed long and
    /// every monster list element a boxed int, or the casts throw.
    /// </summary>
    public void ReqUseSkill(long skill_user_sn, bool isMonster, int skill, ArrayList targetHeroList, ArrayList targetMonsterList,
    ArrayList learntargetHeroList, ArrayList learntragetMonsterList, long time, long reserved_time)
    {
        if(bPacketSendLogOn)
            Debug.LogWarning("############################ ReqUseSkill ###############################");

        MemoryStream baseStream = new MemoryStream();

        ReqUseSkill protobufMessage = new ReqUseSkill();
        protobufMessage.skill_user_sn = skill_user_sn;
        protobufMessage.is_monster = isMonster;
        protobufMessage.skill = skill;
        protobufMessage.time = time;
        protobufMessage.reserved_time = reserved_time;
        // Both values are taken as DateTime ticks; these detail logs run even when
        // bPacketSendLogOn is off.
        Debug.Log("ReqUseSkill req.time : " + new System.DateTime(time) + " req.reserved_time : " + new System.DateTime(reserved_time));
        for (int i = 0; i < targetHeroList.Count; i++)
        {
            protobufMessage.target_hero.Add((long)targetHeroList[i]);
        }
        Debug.Log("ReqUseSkill req.target_hero : " + protobufMessage.target_hero.Count);

        for (int i = 0; i < targetMonsterList.Count; i++)
        {
            protobufMessage.target_monster.Add((int)targetMonsterList[i]);
        }

        Debug.Log("ReqUseSkill req.target_monster : " + protobufMessage.target_monster.Count);
        for (int i = 0; i < learntargetHeroList.Count; i++)
        {
            protobufMessage.learn_skill_target_hero.Add((long)learntargetHeroList[i]);
        }

        Debug.Log("ReqUseSkill req.learn_skill_target_hero : " + protobufMessage.learn_skill_target_hero.Count);
        for (int i = 0; i < learntragetMonsterList.Count; i++)
        {
            protobufMessage.learn_skill_target_monster.Add((int)learntragetMonsterList[i]);
        }
        Debug.Log("ReqUseSkill req.learn_skill_target_monster : " + protobufMessage.learn_skill_target_monster.Count);

        // In server mode the random cursor is advanced by the number of direct targets before the
        // request is sent, so this happens even when SendRequest takes the disconnected path.
        if (P3GlobalDatas.bUseServer)
        {
            // Learn-skill targets are not counted: 2 target heroes and 3 target monsters give 5.
            int nRandCount = protobufMessage.target_hero.Count + protobufMessage.target_monster.Count;
            P3GlobalDatas.cServerRandomMgr.AreaCursor(nRandCount);
        }

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USE_SKILL, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the command text as given.
    /// </summary>
    public void ReqGMCommand(string command)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGMCommand protobufMessage = new ReqGMCommand();
        protobufMessage.command = command;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GM_COMMAND, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the boss code and the serial of the assisting user.
    /// </summary>
    public void ReqDungeonBossFloorIn(int bossCode, long assistUserSN)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBossFloorIn protobufMessage = new ReqDungeonBossFloorIn();
        protobufMessage.boss_code = bossCode;
        protobufMessage.assist_user_sn = assistUserSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BOSS_FLOOR_IN, baseStream.ToArray());
    }

    // quest
    public void ReqQuestList()
    {
        // Raises the counter, logs when enabled and sends an empty quest list request.
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("퀘스트 정보 받는 중...", "퀘스트 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqQuestList");

        MemoryStream baseStream = new MemoryStream();
        ReqQuestList protobufMessage = new ReqQuestList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_QUEST_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the code of the quest to accept.
    /// </summary>
    public void ReqQuestAccept(int questCode)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqQuestAccept : questCode : " + questCode);

        MemoryStream baseStream = new MemoryStream();
        ReqQuestAccept protobufMessage = new ReqQuestAccept();
        protobufMessage.quest_code = questCode;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_QUEST_ACCEPT, baseStream.ToArray());
    }

    /// <summary>
    /// The group serial and sequence map to quest_sn and quest_seq.
    /// </summary>
    public void ReqQuestReward(long questGroupSN, int iGroupSeq)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqQuestReward. questGroupSN : " + questGroupSN + ", iGroupSeq : " + iGroupSeq);

        MemoryStream baseStream = new MemoryStream();
        ReqQuestReward protobufMessage = new ReqQuestReward();
        protobufMessage.quest_sn = questGroupSN;
        protobufMessage.quest_seq = iGroupSeq;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_QUEST_REWARD, baseStream.ToArray());
    }

    /// <summary>
    /// Same fields as ReqQuestReward under the complete protocol id.
    /// </summary>
    public void ReqQuestComplete(long questGroupSN, int iGroupSeq)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqQuestComplete. questGroupSN : " + questGroupSN + ", iGroupSeq : " + iGroupSeq);

        MemoryStream baseStream = new MemoryStream();
        ReqQuestComplete protobufMessage = new ReqQuestComplete();
        protobufMessage.quest_sn = questGroupSN;
        protobufMessage.quest_seq = iGroupSeq;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_QUEST_COMPLETE, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends an empty achievement list request.
    /// </summary>
    public void ReqAchieveList()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("업적 정보 받는 중...", "업적 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqAchieveList");

        MemoryStream baseStream = new MemoryStream();
        ReqAchieveList protobufMessage = new ReqAchieveList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ACHIEVE_LIST, baseStream.ToArray());

    }

    /// <summary>
    /// The group serial and sequence map to achieve_sn and achieve_seq.
    /// </summary>
    public void ReqAchieveComplete(long achievementGroupSN, int iGroupSeq)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqAchieveComplete. achievementGroupSN : " + achievementGroupSN + ", iGroupSeq : " + iGroupSeq);

        MemoryStream baseStream = new MemoryStream();
        ReqAchieveComplete protobufMessage = new ReqAchieveComplete();
        protobufMessage.achieve_sn = achievementGroupSN;
        protobufMessage.achieve_seq = iGroupSeq;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ACHIEVE_COMPLETE, baseStream.ToArray());

    }

    /// <summary>
    /// Same fields as ReqAchieveComplete under the reward protocol id.
    /// </summary>
    public void ReqAchieveReward(long achievementGroupSN, int iGroupSeq)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqAchieveReward. achievementGroupSN : " + achievementGroupSN + ", iGroupSeq : " + iGroupSeq);

        MemoryStream baseStream = new MemoryStream();
        ReqAchieveReward protobufMessage = new ReqAchieveReward();
        protobufMessage.achieve_sn = achievementGroupSN;
        protobufMessage.achieve_seq = iGroupSeq;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ACHIEVE_REWARD, baseStream.ToArray());

    }

    /// <summary>
    /// Sends the float speed and the tower type it applies to.
    /// </summary>
    public void ReqDungeonBattleSpeed(float speed, dralelor.eTowerType TowerType)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBattleSpeed protobufMessage = new ReqDungeonBattleSpeed();
        protobufMessage.speed = speed;
        protobufMessage.type = TowerType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_SPEED, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty helper summon request.
    /// </summary>
    public void ReqSummonHelper()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqSummonHelper protobufMessage = new ReqSummonHelper();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUMMON_HELPER, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty pause request.
    /// </summary>
    public void ReqDungeonBattlePause()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBattlePause protobufMessage = new ReqDungeonBattlePause();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_PAUSE, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty give-up request.
    /// </summary>
    public void ReqDungeonBattleGiveUp()
    {
		        MemoryStream baseStream = new MemoryStream();

        ReqDungeonBattleGiveUp protobufMessage = new ReqDungeonBattleGiveUp();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_GIVEUP, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends an empty collection request.
    /// </summary>
    public void ReqHeroCollection()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 도감 정보 받는 중...", "영웅도감 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqHeroCollection");

        MemoryStream baseStream = new MemoryStream();
        ReqHeroCollection protobufMessage = new ReqHeroCollection();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_COLLECTION, baseStream.ToArray());

    }

    #region PVP
    #region PVP battle
    /// <summary>
    /// Raises the counter and sends an empty PvP info request.
    /// </summary>
    public void ReqPvPInfo()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("PVP 정보 받는 중...", "PVP 정보 받는 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqPvPInfo");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPInfo protobufMessage = new ReqPvPInfo();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty match log request.
    /// </summary>
    public void ReqPvPVSLog()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPVSLog");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPVSLog protobufMessage = new ReqPvPVSLog();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_VS_LOG, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty matching request.
    /// </summary>
    public void ReqPvPMatching()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPMatching");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPMatching protobufMessage = new ReqPvPMatching();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_MATCHING, baseStream.ToArray());
    }

    /// <summary>
    /// Fields are assigned by name, not by argument order: my hero HP and damage, then the
    /// opponent's.
    /// </summary>
    public void ReqPvPResult(bool isWin, int myHeroTotalHp, int myHeroTotalDamage, int vsHeroTotalHp, int vsHeroTotalDamage)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPResult");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPResult protobufMessage = new ReqPvPResult();
        protobufMessage.is_win = isWin;
        protobufMessage.my_hero_total_damage = myHeroTotalDamage;
        protobufMessage.my_hero_total_hp = myHeroTotalHp;
        protobufMessage.vs_hero_total_damage = vsHeroTotalDamage;
        protobufMessage.vs_hero_total_hp = vsHeroTotalHp;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty rank list request.
    /// </summary>
    public void ReqPvPRankList()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPRankList");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPRankList protobufMessage = new ReqPvPRankList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_RANK_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Stamps the start with the current time in ticks.
    /// </summary>
    public void ReqPvPStart()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPStart");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPStart protobufMessage = new ReqPvPStart();
        protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_START, baseStream.ToArray());
    }

    /// <summary>
    /// Time is chosen the same way as in ReqDungeonMemberStatus; each element must be a
    /// PvPBattleStateSimple.
    /// </summary>
    public void ReqPvPVSHeroStatus(ArrayList state, bool usingTimeStamp, System.DateTime timeStamp)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPVSHeroStatus");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPVSHeroStatus protobufMessage = new ReqPvPVSHeroStatus();
        if (usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < state.Count; i++)
        {
            protobufMessage.state.Add((PvPBattleStateSimple)state[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_VS_HERO_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Uses the same protocol id as ReqPvPMyHeroStatus with no state or time, so both share one
    /// replay record and whichever was sent last is the one kept.
    /// </summary>
    public void ReqPvPMyHeroStatus_ForPvPTime()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPMyHeroStatus");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPMyHeroStatus protobufMessage = new ReqPvPMyHeroStatus();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_MY_HERO_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Time chosen as in the other status requests; each element must be a PvPBattleStateSimple.
    /// </summary>
    public void ReqPvPMyHeroStatus(ArrayList state, bool usingTimeStamp, System.DateTime timeStamp)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPMyHeroStatus");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPMyHeroStatus protobufMessage = new ReqPvPMyHeroStatus();

        if (usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < state.Count; i++)
        {
            protobufMessage.state.Add((PvPBattleStateSimple)state[i]);
        }

        // This log runs whatever bPacketSendLogOn says.
        Debug.Log("Damage calc start tick : " + protobufMessage.time);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_MY_HERO_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Builds a PvP skill use; the hero lists need boxed longs and the opponent lists boxed ints.
    /// </summary>
    public void ReqPvPUseSkill(long userSN, bool isMyHero, int skill, ArrayList targetMyHeroList,
        ArrayList targetVsHeroList, ArrayList learntargetHeroList, ArrayList learn_skill_target_enemy, long time, long reserved_time)
    {
        if (bPacketSendLogOn)
			Debug.Log ("############################ ReqPvPUseSkill ###############################");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPUseSkill protobufMessage = new ReqPvPUseSkill();
        // The flag sent is the negation of isMyHero, so a caller passing true produces is_my_hero
        // false on the wire.
        protobufMessage.is_my_hero = !isMyHero;
        protobufMessage.skill = skill;
        protobufMessage.skill_user_sn = userSN;

        for (int i = 0; i < targetMyHeroList.Count; i++)
        {
            protobufMessage.target_my_hero.Add((long)targetMyHeroList[i]);
        }
        for (int i = 0; i < targetVsHeroList.Count; i++)
        {
            protobufMessage.target_vs_hero.Add((int)targetVsHeroList[i]);
        }

        for (int i = 0; i < learntargetHeroList.Count; i++)
        {
            protobufMessage.learn_skill_target_my_hero.Add((long)learntargetHeroList[i]);
        }
        Debug.Log("ReqPvPUseSkill req.learn_skill_target_my_hero : " + protobufMessage.learn_skill_target_my_hero.Count);

        for (int i = 0; i < learn_skill_target_enemy.Count; i++)
        {
            protobufMessage.learn_skill_target_vs_hero.Add((int)learn_skill_target_enemy[i]);
        }
        Debug.Log("ReqPvPUseSkill req.learn_skill_target_vs_hero : " + protobufMessage.learn_skill_target_vs_hero.Count);

        // The times are set after the target lists; serialization happens afterwards, so the order
        // of assignment does not change the bytes.
        protobufMessage.time = time;
        protobufMessage.reserved_time = reserved_time;
        
        Debug.Log("ReqPvPUseSkill req.time : " + new System.DateTime(time) + " req.reserved_time : " + new System.DateTime(reserved_time));
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_USE_SKILL, baseStream.ToArray());
    }
    #endregion

    #region PVP
    /// <summary>
    /// The caller builds the whole message; it is serialized and sent exactly as passed.
    /// </summary>
    public void ReqPvPBattleStatus(ReqPvPBattleStatus req)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_BATTLE_STATUS, baseStream.ToArray());
    }
    #endregion

    /// <summary>
    /// Logs when enabled and sends an empty PvP leave request.
    /// </summary>
    public void ReqPvPOut()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqPvPOut");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPOut protobufMessage = new ReqPvPOut();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_OUT, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends an empty season reward request.
    /// </summary>
    public void ReqPvPSeasonReward()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("PVP 리그 보상 정보 받는 중...", "PVP 리그 보상 정보 받는 중..."), false);        // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqPvPSeasonReward");

        MemoryStream baseStream = new MemoryStream();
        ReqPvPSeasonReward protobufMessage = new ReqPvPSeasonReward();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_PVP_SEASON_REWARD, baseStream.ToArray());
    }
    #endregion

    #region superBoss
    /// <summary>
    /// Sends the boss index and whether jewels are spent on entry.
    /// </summary>
    public void ReqSuperBossIn(int superBossIndex, bool bUseJewel)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossIn");

        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossIn protobufMessage = new ReqSuperBossIn();
        protobufMessage.super_boss_index = superBossIndex;
        protobufMessage.is_use_cash = bUseJewel;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_IN, baseStream.ToArray());
    }

    /// <summary>
    /// Stamps the start with the current time and passes the jewel flag.
    /// </summary>
    public void ReqSuperBossBattleStart(bool bUseJewel)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossBattleStart");

        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossBattleStart protobufMessage = new ReqSuperBossBattleStart();
        protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;
        protobufMessage.is_use_cash = bUseJewel;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_BATTLE_START, baseStream.ToArray());
    }

    /// <summary>
    /// The hp argument is sent as boss_hp along with the win flag.
    /// </summary>
    public void ReqSuperBossBattleResult(bool isWin, int hp)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossBattleResult");

        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossBattleResult protobufMessage = new ReqSuperBossBattleResult();
        protobufMessage.is_win = isWin;
        protobufMessage.boss_hp = hp;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_BATTLE_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// Time chosen as in the other status requests; each element must be a BattleStateSimple.
    /// </summary>
    public void ReqSuperBossMonsterStatus(ArrayList monsterStatusList, bool usingTimeStamp, System.DateTime timeStamp)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossMonsterStatus");

        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossMonsterStatus protobufMessage = new ReqSuperBossMonsterStatus();
        if(usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < monsterStatusList.Count; i++)
            protobufMessage.state.Add((BattleStateSimple)monsterStatusList[i]);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_MONSTER_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Same as ReqSuperBossMonsterStatus for the hero states under its own protocol id.
    /// </summary>
    public void ReqSuperBossMemberStatus(ArrayList heroStatusList, bool usingTimeStamp, System.DateTime timeStamp)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossMemberStatus");

        MemoryStream baseStream = new MemoryStream();

        ReqSuperBossMemberStatus protobufMessage = new ReqSuperBossMemberStatus();
        if(usingTimeStamp)
            protobufMessage.time = Util.GetDateTimeNowByServer(timeStamp).Ticks;
        else
            protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;

        for (int i = 0; i < heroStatusList.Count; i++)
            protobufMessage.state.Add((BattleStateSimple)heroStatusList[i]);
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_MEMBER_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Same target casts as ReqUseSkill, but this version does not advance the server random
    /// cursor.
    /// </summary>
    public void ReqSuperBossUseSkill(long userSN, bool isMonster, int skill, ArrayList targetHeroList, ArrayList targetMonsterList, ArrayList learntargetHeroList, ArrayList learn_skill_target_enemy, long time, long reserved_time)
    {
        if(bPacketSendLogOn)
            Debug.LogWarning("###################### ReqSuperBossUseSkill ############################");

        MemoryStream baseStream = new MemoryStream();
        ReqSuperBossUseSkill protobufMessage = new ReqSuperBossUseSkill();

        protobufMessage.skill_user_sn = userSN;
        protobufMessage.is_monster = isMonster;
        protobufMessage.skill = skill;

        for (int i = 0; i < targetHeroList.Count; i++)
            protobufMessage.target_hero.Add((long)targetHeroList[i]);

        for (int i = 0; i < targetMonsterList.Count; i++)
            protobufMessage.target_monster.Add((int)targetMonsterList[i]);

        for (int i = 0; i < learntargetHeroList.Count; i++)
        {
            protobufMessage.learn_skill_target_hero.Add((long)learntargetHeroList[i]);
        }
        Debug.Log("ReqSuperBossUseSkill req.learn_skill_target_hero : " + protobufMessage.learn_skill_target_hero.Count);

        for (int i = 0; i < learn_skill_target_enemy.Count; i++)
        {
            protobufMessage.learn_skill_target_monster.Add((int)learn_skill_target_enemy[i]);
        }
        Debug.Log("ReqSuperBossUseSkill req.learn_skill_target_monster : " + protobufMessage.learn_skill_target_monster.Count);

        // Times are taken as DateTime ticks and logged unconditionally.
        protobufMessage.time = time;
        protobufMessage.reserved_time = reserved_time;
        Debug.Log("ReqSuperBossUseSkill req.time : " + new System.DateTime(time) + " req.reserved_time : " + new System.DateTime(reserved_time));
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_USE_SKILL, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty leave request.
    /// </summary>
    public void ReqSuperBossOut()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqSuperBossOut");

        MemoryStream baseStream = new MemoryStream();
        ReqSuperBossOut protobufMessage = new ReqSuperBossOut();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_OUT, baseStream.ToArray());
    }
    #endregion

    #region hero summon
    /// <summary>
    /// Raises the counter and sends the hero serial to release.
    /// </summary>
    public void ReqHeroOut(long heroSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅을 소환 해제 중...", "영웅을 소환 해제 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqHeroOut. HeroSN : " + heroSN);

        MemoryStream baseStream = new MemoryStream();

        ReqHeroOut protobufMessage = new ReqHeroOut();
        protobufMessage.hero_sn = heroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_OUT, baseStream.ToArray());
    }

    /// <summary>
    /// Only the dictionary keys are sent; the heroes stored as values are not read.
    /// </summary>
    public void ReqHeroOutGroup(Dictionary<long, P3Character> dicUnsummonHeros)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅을 연속 소환 해제 중...", "영웅을 연속 소환 해제 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqHeroOutGroup. Hero Count : " + dicUnsummonHeros.Count);

        MemoryStream baseStream = new MemoryStream();

        ReqHeroOutGroup protobufMessage = new ReqHeroOutGroup();
        foreach (long key in dicUnsummonHeros.Keys)
        {
            // A zero key ends the method at once: nothing is serialized, sent or recorded, even if
            // other keys were already added.
            if (key == 0)
                return;
            protobufMessage.hero_sn.Add(key);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_OUT_GROUP, baseStream.ToArray());
    }
    #endregion

    #region Friend
    /// <summary>
    /// Sends the serial of the user to add as a friend.
    /// </summary>
    public void ReqAddFriend(long friendUserSN)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqAddFriend. friendUserSN : " + friendUserSN);

        MemoryStream baseStream = new MemoryStream();
        ReqAddFriend protobufMessage = new ReqAddFriend();
        protobufMessage.friend_sn = friendUserSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ADD_FRIEND, baseStream.ToArray());
    }
    /// <summary>
    /// Sends the serial of the friend to remove.
    /// </summary>
    public void ReqDelFriend(long friendUserSN)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqDelFriend. friendUserSN : " + friendUserSN);

        MemoryStream baseStream = new MemoryStream();
        ReqDelFriend protobufMessage = new ReqDelFriend();
        protobufMessage.friend_sn = friendUserSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DEL_FRIEND, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends the nickname to search for.
    /// </summary>
    public void ReqFindFriend(string nick)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("친구 검색 요청 중...", "친구 검색 요청 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log("NSend ReqFindFriend. nick : " + nick);

        MemoryStream baseStream = new MemoryStream();

        ReqFindFriend protobufMessage = new ReqFindFriend();
        protobufMessage.nick = nick;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FIND_FRIEND, baseStream.ToArray());
    }
    #endregion

    /// <summary>
    /// Logs when enabled and sends an empty floor mission list request.
    /// </summary>
    public void ReqFloorMissionList()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqFloorMissionList.");

        MemoryStream baseStream = new MemoryStream();

        ReqFloorMissionList protobufMessage = new ReqFloorMissionList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FLOOR_MISSION_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// The floor index is sent in the message's index field.
    /// </summary>
    public void ReqFloorMissionReward(int floorIndex)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqFloorMissionReward. floorIndex : " + floorIndex);

        MemoryStream baseStream = new MemoryStream();

        ReqFloorMissionReward protobufMessage = new ReqFloorMissionReward();
        protobufMessage.index = floorIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FLOOR_MISSION_REWARD, baseStream.ToArray());
    }

    /// <summary>
    /// Accepts a friend request from the given user serial.
    /// </summary>
    public void ReqFriendAccept(long friendUserSN)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqFriendAccept. friendUserSN : " + friendUserSN);

        MemoryStream baseStream = new MemoryStream();
        ReqFriendAccept protobufMessage = new ReqFriendAccept();
        protobufMessage.friend_user_sn = friendUserSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_ACCEPT, baseStream.ToArray());
    }
    /// <summary>
    /// Rejects a friend request from the given user serial.
    /// </summary>
    public void ReqFriendReject(long friendUserSN)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqFriendReject. friendUserSN : " + friendUserSN);

        MemoryStream baseStream = new MemoryStream();
        ReqFriendReject protobufMessage = new ReqFriendReject();
        protobufMessage.friend_user_sn = friendUserSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_REJECT, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty count request.
    /// </summary>
    public void ReqNewEventCount()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqNewEventCount.");

        MemoryStream baseStream = new MemoryStream();
        ReqNewEventCount protobufMessage = new ReqNewEventCount();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_NEW_EVENT_COUNT, baseStream.ToArray());
    }

    /// <summary>
    /// The log shows the current server-adjusted time; the request itself carries no time.
    /// </summary>
    public void ReqDailyReset()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqDailyReset. : " + Util.GetDateTimeNowByServer());

        MemoryStream baseStream = new MemoryStream();
        ReqDailyReset protobufMessage = new ReqDailyReset();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DAILY_RESET, baseStream.ToArray());
    }

    /// <summary>
    /// The dead hero's serial goes into die_hero_sn.
    /// </summary>
    public void ReqChangeAssistHero(long deadHeroSN)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqChngeAssistHero. : " + Util.GetDateTimeNowByServer() + ", SN " + deadHeroSN);

        MemoryStream baseStream = new MemoryStream();
        ReqChangeAssistHero protobufMessage = new ReqChangeAssistHero();
        protobufMessage.die_hero_sn = deadHeroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_ASSIST_HERO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero, its new formation and the tower type the change applies to.
    /// </summary>
    public void ReqChangeFormation(long heroSN, dralelor.ePartyFormation formation, dralelor.eTowerType TowerType)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqChangeFormation. : " + Util.GetDateTimeNowByServer() + ", HeroSN " + heroSN + ", Formation:" + formation);

        MemoryStream baseStream = new MemoryStream();
        ReqChangeFormation protobufMessage = new ReqChangeFormation();
        protobufMessage.hero_sn = heroSN;
        protobufMessage.formation = formation;
        protobufMessage.type = TowerType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_FORMATION, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the tutorial sequence number as given.
    /// </summary>
    public void ReqTutorialReward(int tutorialSeq)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqTutorialReward. : " + Util.GetDateTimeNowByServer() + ", tutorialSeq:" + tutorialSeq);

        MemoryStream baseStream = new MemoryStream();
        ReqTutorialReward protobufMessage = new ReqTutorialReward();
        protobufMessage.tutorial_seq = tutorialSeq;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_TUTORIAL_REWARD, baseStream.ToArray());
    }

    /// <summary>
    /// The long value is sent unchanged in the flag field.
    /// </summary>
    public void ReqTutorialBoolFlag(long boolFlag)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqTutorialBoolFlag. : " + Util.GetDateTimeNowByServer() + ", boolFlag:" + boolFlag);

        MemoryStream baseStream = new MemoryStream();
        ReqTutorialBoolFlag protobufMessage = new ReqTutorialBoolFlag();
        protobufMessage.flag = boolFlag;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_TUTORIAL_BOOL_FLAG, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the item to enchant and the item consumed by it.
    /// </summary>
    public void ReqItemEnchant(long itemSN, long resourceItemSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("장비 강화 중...", "장비 강화 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqItemEnchant : itemSN:{0}, resourceItemSN:{1}", itemSN, resourceItemSN));

        MemoryStream baseStream = new MemoryStream();
        ReqItemEnchant protobufMessage = new ReqItemEnchant();
        protobufMessage.item_sn = itemSN;
        protobufMessage.resource_item_sn = resourceItemSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ITEM_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends only the item serial for the retry.
    /// </summary>
    public void ReqItemRetryEnchant(long itemSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("장비 다시 강화 중...", "장비 다시 강화 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqItemRetryEnchant : itemSN:{0}", itemSN));

        MemoryStream baseStream = new MemoryStream();
        ReqItemRetryEnchant protobufMessage = new ReqItemRetryEnchant();
        protobufMessage.item_sn = itemSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ITEM_RETRY_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// The client slot enum is mapped to the wire enum by name for the ten equipment slots; any
    /// other value leaves slot at the message's default.
    /// </summary>
    public void ReqOpenEquipSlot(long iHeroSN, long iMaterialHeroSN, eEquipSlotType equipSlotType)
    {
        // The second argument of IncreaseNetworkingEventCount is left to its default here.
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("강화 중...", "장비 슬롯 봉인 해제 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqOpenEquipSlot : iHeroSN:{0}, iMaterialHeroSN:{1}, equipSlotType:{2}", iHeroSN, iMaterialHeroSN, equipSlotType));

        MemoryStream baseStream = new MemoryStream();
        ReqOpenEquipSlot protobufMessage = new ReqOpenEquipSlot();
        protobufMessage.hero_sn = iHeroSN;
        protobufMessage.material_hero_sn = iMaterialHeroSN;

        switch (equipSlotType)
        {
            case eEquipSlotType.Equipment: protobufMessage.slot = dralelor.eEquipSlot.Equipment; break;
            case eEquipSlotType.Equipment2: protobufMessage.slot = dralelor.eEquipSlot.Equipment2; break;
            case eEquipSlotType.Equipment3: protobufMessage.slot = dralelor.eEquipSlot.Equipment3; break;
            case eEquipSlotType.Equipment4: protobufMessage.slot = dralelor.eEquipSlot.Equipment4; break;
            case eEquipSlotType.Equipment5: protobufMessage.slot = dralelor.eEquipSlot.Equipment5; break;
            case eEquipSlotType.Equipment6: protobufMessage.slot = dralelor.eEquipSlot.Equipment6; break;
            case eEquipSlotType.Equipment7: protobufMessage.slot = dralelor.eEquipSlot.Equipment7; break;
            case eEquipSlotType.Equipment8: protobufMessage.slot = dralelor.eEquipSlot.Equipment8; break;
            case eEquipSlotType.Equipment9: protobufMessage.slot = dralelor.eEquipSlot.Equipment9; break;
            case eEquipSlotType.Equipment10: protobufMessage.slot = dralelor.eEquipSlot.Equipment10; break;
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_OPEN_EQUIP_SLOT, baseStream.ToArray());
    }

    /// <summary>
    /// Maps both the source slot and the target slot through the same name-by-name switch; an
    /// unlisted value leaves that field at its default.
    /// </summary>
    public void ReqItemForward(long iHeroSN, eEquipSlotType equipSlotType, long iTargetHeroSN, eEquipSlotType targetEquipSlotType)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("강화 중...", "장비 전달 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqItemForward : iHeroSN:{0}, equipSlotType:{1}, iTargetHeroSN:{2}, targetEquipSlotType:{3}", iHeroSN, equipSlotType, iTargetHeroSN, targetEquipSlotType));
		        MemoryStream baseStream = new MemoryStream();
        ReqItemForward protobufMessage = new ReqItemForward();
        protobufMessage.source_hero_sn = iHeroSN;

        switch (equipSlotType)
        {
            case eEquipSlotType.Equipment: protobufMessage.slot = dralelor.eEquipSlot.Equipment; break;
            case eEquipSlotType.Equipment2: protobufMessage.slot = dralelor.eEquipSlot.Equipment2; break;
            case eEquipSlotType.Equipment3: protobufMessage.slot = dralelor.eEquipSlot.Equipment3; break;
            case eEquipSlotType.Equipment4: protobufMessage.slot = dralelor.eEquipSlot.Equipment4; break;
            case eEquipSlotType.Equipment5: protobufMessage.slot = dralelor.eEquipSlot.Equipment5; break;
            case eEquipSlotType.Equipment6: protobufMessage.slot = dralelor.eEquipSlot.Equipment6; break;
            case eEquipSlotType.Equipment7: protobufMessage.slot = dralelor.eEquipSlot.Equipment7; break;
            case eEquipSlotType.Equipment8: protobufMessage.slot = dralelor.eEquipSlot.Equipment8; break;
            case eEquipSlotType.Equipment9: protobufMessage.slot = dralelor.eEquipSlot.Equipment9; break;
            case eEquipSlotType.Equipment10: protobufMessage.slot = dralelor.eEquipSlot.Equipment10; break;
        }
        protobufMessage.target_hero_sn = iTargetHeroSN;
        switch (targetEquipSlotType)
        {
            case eEquipSlotType.Equipment: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment; break;
            case eEquipSlotType.Equipment2: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment2; break;
            case eEquipSlotType.Equipment3: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment3; break;
            case eEquipSlotType.Equipment4: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment4; break;
            case eEquipSlotType.Equipment5: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment5; break;
            case eEquipSlotType.Equipment6: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment6; break;
            case eEquipSlotType.Equipment7: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment7; break;
            case eEquipSlotType.Equipment8: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment8; break;
            case eEquipSlotType.Equipment9: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment9; break;
            case eEquipSlotType.Equipment10: protobufMessage.target_slot = dralelor.eEquipSlot.Equipment10; break;
        }

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ITEM_FORWARD, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero and the material hero consumed by the wake-up.
    /// </summary>
    public void ReqHeroWakeUp(long iHeroSN, long iMaterialHeroSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("영웅 각성 중 ...", "영웅 각성 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqHeroWakeUp : iHeroSN:{0}, iTargetHeroSN:{1}", iHeroSN, iMaterialHeroSN));
		        MemoryStream baseStream = new MemoryStream();
        ReqHeroWakeUp protobufMessage = new ReqHeroWakeUp();
        protobufMessage.hero_sn = iHeroSN;
        protobufMessage.material_hero_sn = iMaterialHeroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_HERO_WAKE_UP, baseStream.ToArray());
    }

    /// <summary>
    /// The skill slot index is cast to eSkillSlot without a check.
    /// </summary>
    public void ReqSkillEnchant(long iHeroSN, int iSkillSlotIndex, long iMaterialHeroSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("스킬 강화 중 ...", "스킬 강화 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqSkillEnchant : iHeroSN:{0}, iSkillSlotIndex:{1}, iMaterialHeroSN:{2}", iHeroSN, iSkillSlotIndex, iMaterialHeroSN));

        MemoryStream baseStream = new MemoryStream();
        ReqSkillEnchant protobufMessage = new ReqSkillEnchant();
        protobufMessage.hero_sn = iHeroSN;
        protobufMessage.skill_slot = (dralelor.eSkillSlot)iSkillSlotIndex;
        protobufMessage.resource_hero_sn = iMaterialHeroSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SKILL_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Same slot cast as ReqSkillEnchant, without a material hero.
    /// </summary>
    public void ReqSkillRetryEnchant(long iHeroSN, int iSkillSlotIndex)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("스킬 재감정 중 ...", "스킬 재감정 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqSkillRetryEnchant : iHeroSN:{0}, iSkillSlotIndex:{1}", iHeroSN, iSkillSlotIndex));

        MemoryStream baseStream = new MemoryStream();
        ReqSkillRetryEnchant protobufMessage = new ReqSkillRetryEnchant();
        protobufMessage.hero_sn = iHeroSN;
        protobufMessage.skill_slot = (dralelor.eSkillSlot)iSkillSlotIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SKILL_RETRY_ENCHANT, baseStream.ToArray());
    }

    /// <summary>
    /// Every argument is sent whatever the tutorial state; the tutorial check changes only the log
    /// text.
    /// </summary>
    public void ReqSkillLearn(long iHeroSN, int iSkillSlotIndex, long iMaterialHeroSN, int iMaterialSkillSlotIndex, int iTutorialMaterialHeroIndex)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("스킬 전수 중 ...", "스킬 전수 중 ..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
        {
            if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
                Debug.Log(string.Format("ReqSkillLearn Tutorial : iHeroSN:{0}, iSkillSlotIndex:{1}, iMaterialHeroSN:{2}, iMaterialSkillSlotIndex:{3}, iTutorialMaterialHeroIndex:{4}", iHeroSN, iSkillSlotIndex, iMaterialHeroSN, iMaterialSkillSlotIndex, iTutorialMaterialHeroIndex));
            else
                Debug.Log(string.Format("ReqSkillLearn : iHeroSN:{0}, iSkillSlotIndex:{1}, iMaterialHeroSN:{2}, iMaterialSkillSlotIndex:{3}, iTutorialMaterialHeroIndex:{4}", iHeroSN, iSkillSlotIndex, iMaterialHeroSN, iMaterialSkillSlotIndex, iTutorialMaterialHeroIndex));

        }

        MemoryStream baseStream = new MemoryStream();
        ReqSkillLearn protobufMessage = new ReqSkillLearn();
        protobufMessage.hero_sn = iHeroSN;
        protobufMessage.skill_slot = (dralelor.eSkillSlot)iSkillSlotIndex;
        protobufMessage.resource_hero_sn = iMaterialHeroSN;
        protobufMessage.resource_skill_slot = (dralelor.eSkillSlot)iMaterialSkillSlotIndex;
        protobufMessage.tutorial_job_index = iTutorialMaterialHeroIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SKILL_LEARN, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends the new nickname as given.
    /// </summary>
    public void ReqChangeNick(string strNick)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("유저 이름 설정 중...", "유저 이름 설정 중..."), false);            // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqChangeNick : {0}", strNick));

        MemoryStream baseStream = new MemoryStream();
        ReqChangeNick protobufMessage = new ReqChangeNick();
        protobufMessage.nick = strNick;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_NICK, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the tower type, the floor and the premium flag.
    /// </summary>
    public void ReqSimulation(eTowerType towerType, int iFloor, bool isPremium)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("퀘스트 진행 중...", "빠른 진행 요청 중..."), false);          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqSimulation : {0} {1} {2}", towerType, iFloor, isPremium));

        MemoryStream baseStream = new MemoryStream();
        ReqSimulation protobufMessage = new ReqSimulation();
        protobufMessage.tower_type = towerType;
        protobufMessage.floor = iFloor;
        protobufMessage.is_premium = isPremium;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SIMULATION, baseStream.ToArray());
    }

    #region 채팅 채널
    /// <summary>
    /// The language string comes from PhotonChat's selected channel language through ToString, so
    /// PhotonChat.Instance must exist.
    /// </summary>
    public void ReqChatChannelList()
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChatChannelList"));

        MemoryStream baseStream = new MemoryStream();
        ReqChatChannelList protobufMessage = new ReqChatChannelList();

        protobufMessage.language = PhotonChat.Instance.selected_channel_language.ToString();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHAT_CHANNEL_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Joins the named channel in the currently selected language.
    /// </summary>
    public void ReqChatChannelJoin(string channel_name)
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChatChannelJoin"));

        MemoryStream baseStream = new MemoryStream();
        ReqChatChannelJoin protobufMessage = new ReqChatChannelJoin();

        protobufMessage.channel = channel_name;
        protobufMessage.language = PhotonChat.Instance.selected_channel_language.ToString();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHAT_CHANNEL_JOIN, baseStream.ToArray());
    }

    /// <summary>
    /// The new channel name goes into new_channel, together with the selected language.
    /// </summary>
    public void ReqChatChannelChange(string channel_name)
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChatChannelChange"));

        MemoryStream baseStream = new MemoryStream();
        ReqChatChannelChange protobufMessage = new ReqChatChannelChange();

        protobufMessage.new_channel = channel_name;
        protobufMessage.language = PhotonChat.Instance.selected_channel_language.ToString();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHAT_CHANNEL_CHANGE, baseStream.ToArray());
    }

    /// <summary>
    /// Leaves the channel, sending only the selected language.
    /// </summary>
    public void ReqChatChannelOut()
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChatChannelOut"));

        MemoryStream baseStream = new MemoryStream();
        ReqChatChannelOut protobufMessage = new ReqChatChannelOut();

        protobufMessage.language = PhotonChat.Instance.selected_channel_language.ToString();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHAT_CHANNEL_OUT, baseStream.ToArray());
    }
    #endregion

    /// <summary>
    /// Sends the table index in table_index.
    /// </summary>
    public void ReqSuperBossReset(int iWantedTableIndex)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("토끼단 탐색 중...", "토끼단 탐색 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqSuperBossReset"));

        MemoryStream baseStream = new MemoryStream();
        ReqSuperBossReset protobufMessage = new ReqSuperBossReset();

        protobufMessage.table_index = iWantedTableIndex;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_RESET, baseStream.ToArray());
    }

    /// <summary>
    /// Copies every quest serial in order; an empty list sends an empty group.
    /// </summary>
    public void ReqQuestRewardGroup(List<long> listQuestSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("퀘스트 보상 요청 중...", "퀘스트 보상 요청 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqQuestRewardGroup"));

        MemoryStream baseStream = new MemoryStream();
        ReqQuestRewardGroup protobufMessage = new ReqQuestRewardGroup();

        for (int i = 0; i < listQuestSN.Count; ++i)
            protobufMessage.quest_sn.Add(listQuestSN[i]);

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_QUEST_REWARD_GROUP, baseStream.ToArray());
    }

    /// <summary>
    /// Same as ReqQuestRewardGroup for achievement serials.
    /// </summary>
    public void ReqAchieveRewardGroup(List<long> listAchievementSN)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("업적 보상 요청 중...", "업적 보상 요청 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqAchieveRewardGroup"));

        MemoryStream baseStream = new MemoryStream();
        ReqAchieveRewardGroup protobufMessage = new ReqAchieveRewardGroup();

        for (int i = 0; i < listAchievementSN.Count; ++i)
            protobufMessage.achieve_sn.Add(listAchievementSN[i]);

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ACHIEVE_REWARD_GROUP, baseStream.ToArray());
    }

    /// <summary>
    /// Logs when enabled and sends an empty attendance request.
    /// </summary>
    public void ReqAttendanceList()
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqAttendanceList"));

        MemoryStream baseStream = new MemoryStream();
        ReqAttendanceList protobufMessage = new ReqAttendanceList();

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ATTENDANCE_LIST, baseStream.ToArray());
    }

    #region USER_SKILL
    /// <summary>
    /// Raises the counter and sends an empty user skill list request.
    /// </summary>
    public void ReqUserSkillList()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("유저 스킬 정보 요청 중...", "유저 스킬 정보 요청 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqUserSkillList"));

        MemoryStream baseStream = new MemoryStream();
        ReqUserSkillList protobufMessage = new ReqUserSkillList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_SKILL_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// The skill id goes into the code field.
    /// </summary>
    public void ReqUserSkillAdd(int iUserSkillID)       // NOTE: 이것의 추가된 새로운 스킬을 추가하는 것이 아닙니다
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("유저 스킬 강화 요청 중...", "유저 스킬 강화 요청 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqUserSkillList : ID {0}", iUserSkillID));

        MemoryStream baseStream = new MemoryStream();
        ReqUserSkillAdd protobufMessage = new ReqUserSkillAdd();

        protobufMessage.code = iUserSkillID;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_SKILL_ADD, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends an empty cash info request.
    /// </summary>
    public void ReqUserCashInfo()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("User Cash Info...", "User Cash Info..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqUserCashInfo"));

        MemoryStream baseStream = new MemoryStream();
        ReqUserCashInfo protobufMessage = new ReqUserCashInfo();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_CASH_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends an empty skill reset request.
    /// </summary>
    public void ReqUserSkillReset()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL("유저 스킬 초기화 요청 중...", "유저 스킬 초기화 요청 중..."));          // NOTE: 네트워크 단절 후 자동 시도를 위해 이것도 넣어 주자

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqUserSkillReset"));

        MemoryStream baseStream = new MemoryStream();
        ReqUserSkillReset protobufMessage = new ReqUserSkillReset();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_SKILL_RESET, baseStream.ToArray());
    }
    #endregion

    #region _DUNGEON_BATTLESTATUS
    /// <summary>
    /// The caller builds the status message; it is sent as passed.
    /// </summary>
    public void ReqDungeonBattleStatus(ReqDungeonBattleStatus req)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_BATTLE_STATUS, baseStream.ToArray());
    }
    #endregion

    #region _SUPER_BOSS_BATTLE_STATUS
    /// <summary>
    /// Caller-built status message, sent as passed.
    /// </summary>
    public void ReqSuperBossBattleStatus(ReqSuperBossBattleStatus req)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_SUPER_BOSS_BATTLE_STATUS, baseStream.ToArray());
    }
    #endregion

    /// <summary>
    /// Sends the tower type and the floor to view.
    /// </summary>
    public void ReqDungeonFloorOpenView(dralelor.eTowerType towerType, int iFloor)
    {
        if(bPacketSendLogOn)
            Debug.Log(string.Format("ReqDungeonFloorOpenView {0} : {1}", towerType, iFloor));

        MemoryStream baseStream = new MemoryStream();

        ReqDungeonFloorOpenView protobufMessage = new ReqDungeonFloorOpenView();
        protobufMessage.type = towerType;
        protobufMessage.floor = iFloor;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DUNGEON_FLOOR_OPEN_VIEW, baseStream.ToArray());
    }

    /// <summary>
    /// The counter is raised with a fixed text rather than a translated one.
    /// </summary>
    public void ReqFinalData()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqFinalData", false);

        if(bPacketSendLogOn)
            Debug.Log("ReqFinalData");

        MemoryStream baseStream = new MemoryStream();
        ReqFinalData protobufMessage = new ReqFinalData();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FINAL_DATA, baseStream.ToArray());
    }

    /// <summary>
    /// Sends a giant boss info request with only temp set.
    /// </summary>
    public void ReqGiantBossInfo()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGiantBossInfo protobufMessage = new ReqGiantBossInfo();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// The phase comes from the giant boss manager's iPhase, cast to eGiantBossPhase, so it must be
    /// current before this call.
    /// </summary>
    public void ReqGiantBossBattleInfo()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGiantBossBattleInfo protobufMessage = new ReqGiantBossBattleInfo();
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.gaintBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_BATTLE_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty entry request.
    /// </summary>
    public void ReqGiantBossIn()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGiantBossIn protobufMessage = new ReqGiantBossIn();

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_IN, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the current phase read the same way as ReqGiantBossBattleInfo.
    /// </summary>
    public void ReqGiantBossBattleStart()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGiantBossBattleStart protobufMessage = new ReqGiantBossBattleStart();
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.gaintBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_BATTLE_START, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the three boss HP values, the win flag and the current phase.
    /// </summary>
    public void ReqGiantBossBattleResult(int boss_hp1, int boss_hp2, int boss_hp3, bool IsWin)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqGiantBossBattleResult protobufMessage = new ReqGiantBossBattleResult();
        protobufMessage.boss_hp1 = boss_hp1;
        protobufMessage.boss_hp2 = boss_hp2;
        protobufMessage.boss_hp3 = boss_hp3;
        protobufMessage.is_win = IsWin;
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.gaintBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_BATTLE_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// Caller-built status message, sent as passed.
    /// </summary>
    public void ReqGiantBossBattleStatus(ReqGiantBossBattleStatus battlestatus)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, battlestatus);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_GIANT_BOSS_BATTLE_STATUS, baseStream.ToArray());
    }

	/// <summary>
	/// Sends only the win flag.
	/// </summary>
	public void ReqAbyssDungeonBattleEnd(bool IsWin)
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonBattleEnd protobufMessage = new ReqAbyssDungeonBattleEnd();
		protobufMessage.is_win = IsWin;
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_BATTLE_END, baseStream.ToArray());
	}
	
	//이벤트 리스트 가져오기패킷
	public void ReqLoginEventList()
	{
		
		// Sets temp to 0 and sends the login event list request.
		MemoryStream baseStream = new MemoryStream();
		
		ReqLoginEventList protobufMessage = new ReqLoginEventList();
		protobufMessage.temp = 0;
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_LOGIN_EVENT_LIST, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends the battle info request with temp set to 0.
	/// </summary>
	public void ReqAbyssDungeonBattleInfo()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonBattleInfo protobufMessage = new ReqAbyssDungeonBattleInfo();
		protobufMessage.temp = 0;
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_BATTLE_INFO, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends the battle start request with temp set to 0.
	/// </summary>
	public void ReqAbyssDungeonBattleStart()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonBattleStart protobufMessage = new ReqAbyssDungeonBattleStart();
		protobufMessage.temp = 0;
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_BATTLE_START, baseStream.ToArray());
	}

	/// <summary>
	/// Caller-built status message, sent as passed.
	/// </summary>
	public void ReqAbyssDungeonBattleStatus(ReqAbyssDungeonBattleStatus battlestatus)
	{
		MemoryStream baseStream = new MemoryStream();

		P3ProtoBufSerializer.Serialize(baseStream, battlestatus);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_BATTLE_STATUS, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends the entry request with temp set to 0.
	/// </summary>
	public void ReqAbyssDungeonIn()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonIn protobufMessage = new ReqAbyssDungeonIn();
		protobufMessage.temp = 0;
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_IN, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty info request.
	/// </summary>
	public void ReqAbyssDungeonInfo()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonInfo protobufMessage = new ReqAbyssDungeonInfo();
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_INFO, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty result request.
	/// </summary>
	public void ReqAbyssDungeonResult()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonResult protobufMessage = new ReqAbyssDungeonResult();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_RESULT, baseStream.ToArray());
	}

	/// <summary>
	/// Sends an empty give-up request.
	/// </summary>
	public void ReqAbyssDungeonGiveUp()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqAbyssDungeonGiveUp protobufMessage = new ReqAbyssDungeonGiveUp();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_ABYSS_DUNGEON_GIVE_UP, baseStream.ToArray());
	}

	/// <summary>
	/// Sends an empty info request.
	/// </summary>
	public void ReqDevilCastleInfo()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleInfo protobufMessage = new ReqDevilCastleInfo();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_INFO, baseStream.ToArray());
	}
	
	/// <summary>
	/// Builds one entry for each filled party slot from indexes 1 to 10 of
	/// castlePartyListMgr.aPartyMgrs; index 0 is never read.
	/// </summary>
	public void ReqDevilCastleSetParty()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleSetParty protobufMessage = new ReqDevilCastleSetParty();

        bool dummy = false;
        dralelor.ePartyFormation ePF = dralelor.ePartyFormation.BACK;
		
		// maxI is exclusive, so i runs from 1 through 10.
		for(int i = 1, maxI = 11; i < maxI; ++i)
		{
			
			if(null==P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i])
			{
				continue;
			}
			
			int Seq = P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i].iSeq;
			
			// A sequence of 0 marks an unused party and it is left out.
			if(0==(int) Seq)
			{
				
				continue;
			}
			dralelor.DevilCastleParty _Devil = new dralelor.DevilCastleParty();
			
			_Devil.seq = Seq;
			
			// Each party list starts with an empty entry before the four members, so every party
			// sent has five entries.
			_Devil.party.Add(new dralelor.HeroSimpleParty());
			// Member slots 1 to 4 are read; slot 0 of aMembers is not used.
			for(int j = 1; j < 5; ++j)
			{
				P3Character _PC = P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i].aMembers[j];

				if(_PC != null)
				{
					dralelor.HeroSimpleParty party = new dralelor.HeroSimpleParty();
					
                    dummy = P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i].Formation[j];
                    // A true formation flag sends FORWARD and false sends BACK; for example a
                    // member with flag false is sent as BACK with its iSN.
                    ePF = dummy ? dralelor.ePartyFormation.FORWARD : dralelor.ePartyFormation.BACK;
				    party.ePartyFormation	= ePF;
					party.sn 				= _PC.iSN;
					
					_Devil.party.Add(party);
				}
				else
				{
					// An empty member slot still adds an empty entry, so positions stay aligned.
					_Devil.party.Add(new dralelor.HeroSimpleParty());
				}
			}
			
			protobufMessage.list.Add(_Devil);
		}
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_SET_PARTY, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty castle-on request.
	/// </summary>
	public void ReqDevilCastleOn()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleOn protobufMessage = new ReqDevilCastleOn();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_ON, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty reward request.
	/// </summary>
	public void ReqDevilCastleReward()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleReward protobufMessage = new ReqDevilCastleReward();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_REWARD, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty level-up request.
	/// </summary>
	public void ReqDevilCastleLevelUp()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleLevelUp protobufMessage = new ReqDevilCastleLevelUp();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_LEVELUP, baseStream.ToArray());
	}
	
	
	/// <summary>
	/// Sends an empty matching lobby request.
	/// </summary>
	public void ReqDevilCastleMatchingLobby()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleMatchingLobby protobufMessage = new ReqDevilCastleMatchingLobby();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_MATCHING_LOBBY, baseStream.ToArray());
	}

	/// <summary>
	/// Sends an empty opponent search request.
	/// </summary>
	public void ReqDevilCastleVsSearch()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleVSSearch protobufMessage = new ReqDevilCastleVSSearch();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_VS_SEARCH, baseStream.ToArray());
	}

	/// <summary>
	/// Sends an empty party info request.
	/// </summary>
	public void ReqDevilCastlePartyInfo()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastlePartyInfo protobufMessage = new ReqDevilCastlePartyInfo();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_PARTY_INFO, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty matching request.
	/// </summary>
	public void ReqDevilCastleMatching()
	{
		
		MemoryStream baseStream = new MemoryStream();

		ReqDevilCastleMatching protobufMessage = new ReqDevilCastleMatching();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_MATCHING, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty request to advance to the next party on the player's side.
	/// </summary>
	public void ReqDevilCastleBattleNextMyParty()
	{
		
		MemoryStream baseStream = new MemoryStream();

		ReqDevilCastleBattleNextMyParty protobufMessage = new ReqDevilCastleBattleNextMyParty();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_BATTLE_NEXT_MY_PARTY, baseStream.ToArray());
	}
	
	/// <summary>
	/// Sends an empty request to advance to the next party on the opponent's side.
	/// </summary>
	public void ReqDevilCastleBattleNextVsParty()
	{
		
		MemoryStream baseStream = new MemoryStream();

		ReqDevilCastleBattleNextVsParty protobufMessage = new ReqDevilCastleBattleNextVsParty();
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_BATTLE_NEXT_VS_PARTY, baseStream.ToArray());
	}

	/// <summary>
	/// Sends an empty battle start request with no time stamp.
	/// </summary>
	public void ReqDevilCastleBattleStart()
	{
		
		MemoryStream baseStream = new MemoryStream();
		
		ReqDevilCastleBattleStart protobufMessage = new ReqDevilCastleBattleStart();

		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_BATTLE_START, baseStream.ToArray());
	}

	/// <summary>
	/// Sends only the win flag.
	/// </summary>
	public void ReqDevilCastleBattleEnd(bool IsWin)
	{
		
		MemoryStream baseStream = new MemoryStream();		
		ReqDevilCastleBattleEnd protobufMessage 
		= new ReqDevilCastleBattleEnd();
		protobufMessage.is_win = IsWin;
		
		P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_BATTLE_END, baseStream.ToArray());
	}

	/// <summary>
	/// Caller-built status message, sent as passed.
	/// </summary>
	public void ReqDevilCastleBattleStatus(ReqDevilCastleBattleStatus req)
	{
		MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
		SendRequest((int) FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_BATTLE_STATUS, baseStream.ToArray());
	}
    
    /// <summary>
    /// Sends a request with only temp set.
    /// </summary>
    public void ReqReflashCoupon()
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqReflashCoupon");

        MemoryStream baseStream = new MemoryStream();

        ReqReflashCoupon protobufMessage = new ReqReflashCoupon();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_RELFLASH_COUPON, baseStream.ToArray());
    }

    /// <summary>
    /// The token is carried in the message's id field.
    /// </summary>
    public void ReqAccountChange(string token)
    {
        if (bPacketSendLogOn)
            Debug.Log("ReqAccountChange");

        MemoryStream baseStream = new MemoryStream();

        ReqAccountChange protobufMessage = new ReqAccountChange();
        protobufMessage.id = token;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ACCOUNT_CHANGE, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter with a fixed text and sends the hero serial.
    /// </summary>
    public void ReqEtherConvertion(long hero_sn)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqEtherConvertion...", false);

        if (bPacketSendLogOn)
            Debug.Log("ReqEtherConvertion. hero_sn : " + hero_sn);

        MemoryStream baseStream = new MemoryStream();

        ReqEtherConvertion protobufMessage = new ReqEtherConvertion();
        protobufMessage.hero_sn = hero_sn;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_ETHER_CONVERTION, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the hero and the element to change it to.
    /// </summary>
    public void ReqChangeEtherElement(long hero_sn, eElement elementType)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqChangeEtherElement...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChangeEtherElement. hero_sn : {0} to {1}", hero_sn, elementType));

        MemoryStream baseStream = new MemoryStream();

        ReqChangeEtherElement protobufMessage = new ReqChangeEtherElement();
        protobufMessage.hero_sn = hero_sn;
        protobufMessage.element = elementType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_ETHER_ELEMENT, baseStream.ToArray());
    }

    /// <summary>
    /// Requests one page of the rank list.
    /// </summary>
    public void ReqDevilCastleRankList(int iPage)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqDevilCastleRankList...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqDevilCastleRankList. iPage : {0}", iPage));

        MemoryStream baseStream = new MemoryStream();

        ReqDevilCastleRankList protobufMessage = new ReqDevilCastleRankList();
        protobufMessage.page = iPage;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_DEVIL_CASTLE_RANK_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the page, the event serial and the rank type.
    /// </summary>
    public void ReqEventDungeonRankList(int iPage, long event_sn, dralelor.eEventDungeonRankType type)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqEventDungeonRankList...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqEventDungeonRankList. iPage : {0}", iPage));

        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonRankList protobufMessage = new ReqEventDungeonRankList();
        protobufMessage.page = iPage;
        protobufMessage.event_sn = event_sn;
        protobufMessage.type = type;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_RANK_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the change code, device id and user id; this start request raises no networking event
    /// count.
    /// </summary>
    public void ReqChangeDeviceStart(string userid, string code, string uuid)
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChangeDeviceStart"));
        MemoryStream baseStream = new MemoryStream();
        ReqChangeDeviceStart protobufMessage = new ReqChangeDeviceStart();

        protobufMessage.change_code = code;
        protobufMessage.deivec_uuid = uuid;
        protobufMessage.user_id = userid;

        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_DEVICE_START, baseStream.ToArray());
    }

    /// <summary>
    /// Same fields as ReqChangeDeviceStart, but it raises the counter before sending.
    /// </summary>
    public void ReqChangeDeviceEnd(string userid, string code, string uuid)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqChangeDeviceEnd...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqChangeDeviceStart"));
        MemoryStream baseStream = new MemoryStream();
        ReqChangeDeviceEnd protobufMessage = new ReqChangeDeviceEnd();

        protobufMessage.change_code = code;
        protobufMessage.deivec_uuid = uuid;
        protobufMessage.user_id = userid;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_CHANGE_DEVICE_END, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty recharge request.
    /// </summary>
    public void ReqRechargeDP()
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqRechargeDP"));

        MemoryStream baseStream = new MemoryStream();
        ReqRechargeDP protobufMessage = new ReqRechargeDP();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_RECHARGE_DP, baseStream.ToArray());
    }

    #region Kakao API

    /// <summary>
    /// Raises the counter and sends the invite list request with only temp set.
    /// </summary>
    public void ReqFriendInviteListForKakao()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqFriendInviteListForKakao...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqFriendInviteListForKakao"));

        MemoryStream baseStream = new MemoryStream();
        ReqFriendInviteListForKakao protobufMessage = new ReqFriendInviteListForKakao();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_INVITE_LIST_FOR_KAKAO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the external user id of the friend to invite.
    /// </summary>
    public void ReqFriendInviteForKakao(string strKakaoUserId)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqFriendInviteForKakao...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqFriendInviteForKakao : " + strKakaoUserId));

        MemoryStream baseStream = new MemoryStream();
        ReqFriendInviteForKakao protobufMessage = new ReqFriendInviteForKakao();

        protobufMessage.user_id = strKakaoUserId;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_INVITE_FOR_KAKAO, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends the gift list request with only temp set.
    /// </summary>
    public void ReqFriendSendGiftListForKakao()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqFriendSendGiftListForKakao...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqFriendSendGiftListForKakao"));

        MemoryStream baseStream = new MemoryStream();
        ReqFriendSendGiftListForKakao protobufMessage = new ReqFriendSendGiftListForKakao();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_SEND_GIFT_LIST_FOR_KAKAO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the external user id of the gift receiver; no counter is raised.
    /// </summary>
    public void ReqFriendSendGiftForKakao(string strKakaoUserId)
    {
        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqFriendSendGiftForKakao : " + strKakaoUserId));

        MemoryStream baseStream = new MemoryStream();
        ReqFriendSendGiftForKakao protobufMessage = new ReqFriendSendGiftForKakao();

        protobufMessage.user_id = strKakaoUserId;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_SEND_GIFT_FOR_KAKAO, baseStream.ToArray());
    }

    /// <summary>
    /// Only the first friend's id is sent, read from its kakaoFriend; the list must hold at least
    /// one entry, because indexing [0] on an empty list throws.
    /// </summary>
    public void ReqFriendInfo(List<P3Friend> listKakaoGameFriendListForDetailInfo)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqFriendInfo...", false);

        if (bPacketSendLogOn)
            Debug.Log(string.Format("ReqFriendInfo : " + listKakaoGameFriendListForDetailInfo.Count));

        MemoryStream baseStream = new MemoryStream();
        ReqFriendInfo protobufMessage = new ReqFriendInfo();

        protobufMessage.kako_user_no = listKakaoGameFriendListForDetailInfo[0].kakaoFriend.userid;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_FRIEND_INFO, baseStream.ToArray());
    }
    #endregion

    /// <summary>
    /// Sends an empty event summon info request.
    /// </summary>
    public void ReqEventSummonInfo()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventSummonInfo protobufMessage = new ReqEventSummonInfo();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_SUMMON_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// The button sequence and the event summon serial go into button_seq and event_summon_sn.
    /// </summary>
    public void ReqEventSummon(int EventSeq, long EventSummonSn)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventSummon protobufMessage = new ReqEventSummon();
        protobufMessage.button_seq = EventSeq;
        protobufMessage.event_summon_sn = EventSummonSn;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_SUMMON, baseStream.ToArray());
    }

    /// <summary>
    /// Uses the ReqEventSummonForStepUp message type under the step summon protocol id.
    /// </summary>
    public void ReqEventStepSummon(long EventSummonSn)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventSummonForStepUp protobufMessage = new ReqEventSummonForStepUp();
        protobufMessage.event_summon_sn = EventSummonSn;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_STEP_SUMMON, baseStream.ToArray());
    }

    /// <summary>
    /// The button sequence is fixed at 1 rather than taken from an argument.
    /// </summary>
    public void ReqEventSummonForRoulette(long EventSummonSn)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventSummonForRoulette protobufMessage = new ReqEventSummonForRoulette();
        protobufMessage.event_summon_sn = EventSummonSn;
        protobufMessage.button_seq = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_SUMMON_FOR_ROULETTE, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty event list request.
    /// </summary>
    public void ReqEventList()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventList protobufMessage = new ReqEventList();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the event serial only.
    /// </summary>
    public void ReqEventUserInfo(long eventSN)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventUserInfo protobufMessage = new ReqEventUserInfo();
        protobufMessage.event_sn = eventSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_USER_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the event serial only.
    /// </summary>
    public void ReqEventDungeonList(long eventSN)
    {
        MemoryStream baseStream = new MemoryStream();
        ReqEventDungeonList protobufMessage = new ReqEventDungeonList();

        protobufMessage.event_sn = eventSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_LIST, baseStream.ToArray());
    }

    /// <summary>
    /// Raises the counter and sends the sign-out request with only temp set.
    /// </summary>
    public void ReqUserSignOutForKakao()
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount("ReqUserSignOutForKakao...", false);

        if (bPacketSendLogOn)
            Debug.Log("ReqUserSignOutForKakao");

        MemoryStream baseStream = new MemoryStream();
        ReqUserSignOutForKakao protobufMessage = new ReqUserSignOutForKakao();
        protobufMessage.temp = 1;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_SIGNOUT_FOR_KAKAO, baseStream.ToArray());
    }

    #region Event Dungeon

    /// <summary>
    /// Event and floor are read from P3GlobalDatas._currNoticeEvent and _currTowerFloor, so both
    /// must be set before the call; the event value is cast to long.
    /// </summary>
    public void ReqEventDungeonIn()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonIn protobufMessage = new ReqEventDungeonIn();

        protobufMessage.event_sn = (long)P3GlobalDatas._currNoticeEvent;
        protobufMessage.floor = P3GlobalDatas._currTowerFloor;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_IN, baseStream.ToArray());
    }

    /// <summary>
    /// Same shape as ReqDungeonBattleStart: clicked block and current time in ticks.
    /// </summary>
    public void ReqEventDungeonBattleStart(int clickBlockNo)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonBattleStart protobufMessage = new ReqEventDungeonBattleStart();
        protobufMessage.monster_block_no = clickBlockNo;
        protobufMessage.time = Util.GetDateTimeNowByServer().Ticks;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_BATTLE_START, baseStream.ToArray());
    }

    /// <summary>
    /// Sends only the win flag.
    /// </summary>
    public void ReqEventDungeonBattleEnd(bool IsWin)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonBattleEnd protobufMessage = new ReqEventDungeonBattleEnd();
        protobufMessage.is_win = IsWin;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_BATTLE_END, baseStream.ToArray());
    }

    /// <summary>
    /// Each chest entry must be a boxed int, sent in list order.
    /// </summary>
    public void ReqEventDungeonResult(ArrayList chest)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonResult protobufMessage = new ReqEventDungeonResult();
        for (int i = 0; i < chest.Count; i++)
        {
            protobufMessage.treasure_box.Add((int)chest[i]);
        }
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends an empty leave request.
    /// </summary>
    public void ReqEventDungeonOut()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonOut protobufMessage = new ReqEventDungeonOut();
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_OUT, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the float game speed.
    /// </summary>
    public void ReqEventDungeonBattleSpeed(float fGameSpeed)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonBattleSpeed protobufMessage = new ReqEventDungeonBattleSpeed();
        protobufMessage.speed = fGameSpeed;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_BATTLE_SPEED, baseStream.ToArray());
    }

    /// <summary>
    /// Caller-built status message, sent as passed.
    /// </summary>
    public void ReqEventDungeonBattleStatus(ReqEventDungeonBattleStatus req)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_BATTLE_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the event serial only.
    /// </summary>
    public void ReqEventDungeonGiantBossInfo(long eventSN)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossInfo protobufMessage = new ReqEventDungeonGiantBossInfo();
        protobufMessage.event_sn = eventSN;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// The sequence comes from the event giant boss manager; the event value is cast to long and
    /// then to int.
    /// </summary>
    public void ReqEventDungeonGiantBossIn()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossIn protobufMessage = new ReqEventDungeonGiantBossIn();
        protobufMessage.bp_seq = P3GameMgr.Instance.eventgiantBossMgr.EventBtSeq;
        protobufMessage.event_sn = (int)(long)P3GlobalDatas._currNoticeEvent; 
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_IN, baseStream.ToArray());
    }

    /// <summary>
    /// The phase comes from the event giant boss manager, not the regular one used by
    /// ReqGiantBossBattleInfo.
    /// </summary>
    public void ReqEventDungeonGiantBossBattleInfo()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossBattleInfo protobufMessage = new ReqEventDungeonGiantBossBattleInfo();
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.eventgiantBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_INFO, baseStream.ToArray());
    }

    /// <summary>
    /// Same phase source as ReqEventDungeonGiantBossBattleInfo.
    /// </summary>
    public void ReqEventDungeonGiantBossBattleStart()
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossBattleStart protobufMessage = new ReqEventDungeonGiantBossBattleStart();
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.eventgiantBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_START, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the float game speed.
    /// </summary>
    public void ReqEventDungeonGiantBossBattleSpeed(float fGameSpeed)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossBattleSpeed protobufMessage = new ReqEventDungeonGiantBossBattleSpeed();
        protobufMessage.speed = fGameSpeed;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_SPEED, baseStream.ToArray());
    }

    /// <summary>
    /// Caller-built status message, sent as passed.
    /// </summary>
    public void ReqEventDungeonGiantBossBattleStatus(ReqEventDungeonGiantBossBattleStatus req)
    {
        MemoryStream baseStream = new MemoryStream();

        P3ProtoBufSerializer.Serialize(baseStream, req);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_STATUS, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the three HP values, the win flag and the event manager's phase.
    /// </summary>
    public void ReqEventDungeonGiantBossBattleResult(int boss_hp1, int boss_hp2, int boss_hp3, bool IsWin)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonGiantBossBattleResult protobufMessage = new ReqEventDungeonGiantBossBattleResult();
        protobufMessage.boss_hp1 = boss_hp1;
        protobufMessage.boss_hp2 = boss_hp2;
        protobufMessage.boss_hp3 = boss_hp3;
        protobufMessage.is_win = IsWin;
        protobufMessage.phase = (dralelor.eGiantBossPhase)P3GameMgr.Instance.eventgiantBossMgr.iPhase;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_GIANT_BOSS_BATTLE_RESULT, baseStream.ToArray());
    }

    /// <summary>
    /// The floor comes from the argument, and the event from the global current event.
    /// </summary>
    public void ReqEventDungeonMissionReward(int currTowerFloor)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonMissionReward protobufMessage = new ReqEventDungeonMissionReward();
        protobufMessage.event_sn = (long)P3GlobalDatas._currNoticeEvent;
        protobufMessage.floor = currTowerFloor;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_MISSION_REWARD, baseStream.ToArray());
    }

    /// <summary>
    /// Sends the NPC serial together with the global current event.
    /// </summary>
    public void ReqEventDungeonNpcReward(long npcSN)
    {
        MemoryStream baseStream = new MemoryStream();

        ReqEventDungeonNpcReward protobufMessage = new ReqEventDungeonNpcReward();
        protobufMessage.event_dungeon_npc_sn = npcSN;
        protobufMessage.event_sn = (long)P3GlobalDatas._currNoticeEvent;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_EVENT_DUNGEON_NPC_REWARD, baseStream.ToArray());
    }
    #endregion

    #region My Age
    /// <summary>
    /// The age type already arrives as the wire enum and is sent as given.
    /// </summary>
    public void ReqMyAge(dralelor.eMyAgeType myAgeType)
    {
        MemoryStream baseStream = new MemoryStream();
        ReqMyAge protobufMessage = new ReqMyAge();

        protobufMessage.type = myAgeType;
        P3ProtoBufSerializer.Serialize(baseStream, protobufMessage);
        SendRequest((int)FRONT_GAME_PROTOCOL.REQ_USER_MY_AGE, baseStream.ToArray());
    }
    #endregion
}
