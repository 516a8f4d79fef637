using System.Runtime.Serialization;

namespace Brarovo.Front.Api.SoltaRel.Wrapper;
#region Enum



#region EnumIssuerCode


/// <summary>
/// Fornitori abilitati all'utilizzo del ticket elettronico
/// </summary>
public enum EnumIssuerCode
{
    /// <summary>
    /// The numeric codes start at 102 and rise by one per issuer; the EnumMember value is the name
    /// used when serialising, and it may differ from the member name, as in YesTicket.
    /// </summary>
    [EnumMember(Value = "CIR")]
    CIR = 102,
    /// <summary>
    /// Sodexo
    /// </summary>
    [EnumMember(Value = "Sodexo")]
    Sodexo = 103,
    /// <summary>
    /// Pellegrini - Ticket Restaurant
    /// </summary>
    [EnumMember(Value = "Pellegrini")]
    Pellegrini = 104,
    /// <summary>
    /// Day Ristoservice
    /// </summary>
    [EnumMember(Value = "DAY")]
    DAY = 105,
    /// <summary>
    /// EP
    /// </summary>
    [EnumMember(Value = "EP")]
    EP = 106,
    /// <summary>
    /// Edenred
    /// </summary>
    [EnumMember(Value = "Edenred")]
    Edenred = 107,
    /// <summary>
    /// Repas
    /// </summary>
    [EnumMember(Value = "Repas")]
    Repas = 108,
    /// <summary>
    /// The serialised value contains an exclamation mark that the member name cannot hold.
    /// </summary>
    [EnumMember(Value = "Yes!Ticket")]
    YesTicket = 109,
    [EnumMember(Value = "MIG")]
    MIG = 110,
    [EnumMember(Value = "EatsReady")]
    EatsReady = 111,
    [EnumMember(Value = "Toduba")]
    Toduba = 112
}
/// <summary>
/// Code di risposta delle transazioni
/// </summary>
public enum EnumTransactionResult
{
    /// <summary>
    /// OK
    /// </summary>
    [EnumMember(Value = "OK")]
    OK = 0,
    /// <summary>
    /// KO
    /// </summary>
    [EnumMember(Value = "KO")]
    KO = 1,
    /// <summary>
    /// OX
    /// </summary>
    [EnumMember(Value = "OX")]
    OX = 2
}




#endregion


#endregion
