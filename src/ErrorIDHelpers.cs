public static class ErrorIDHelpers
{
    public static ErrorID Translate(this WarServer.ErrorCode code)
    {
        if (code == WarServer.ErrorCode.VERSION_MISMATCH)
            return ErrorID.VERSION_MISMATCH;
        if (code == WarServer.ErrorCode.MAINTENANCE_MODE)
            return ErrorID.MAINTENANCE_MODE;
        if (code == WarServer.ErrorCode.INVALID_TOKEN)
            return ErrorID.GAME_SERVER_AUTH;
        
        // Any server code without a matching entry maps to UNKNOWN rather than failing.
        return ErrorID.UNKNOWN; // If we don't know what the errorcode maps to, we'll need to add a new errorID element
    }
}
