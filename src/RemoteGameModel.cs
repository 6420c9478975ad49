using UnityEngine;

/// A game model that runs in master/follower mode with a remote peer
public class RemoteGameModel
  : LocalGameModel
{
  private SocketDaddy socket;

  public RemoteGameModel(CardDefStore card_def_store, SocketDaddy socket) : base(card_def_store)
  {
    this.socket = socket;
  }
}
