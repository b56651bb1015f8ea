namespace Mivorio.Empresarial.BD.Tabelas.Armamento.Enum;

/// <summary>
/// A different numbering from EstadosNFeEnum, for example SP = 26 here and 35 there. Convert
/// between them by name, not by value.
/// </summary>
public enum EstadoEnum
    {
        AC = 1, //Acre
        AM = 2, //Amazonas
        AP = 3, //Amapá
        AL = 4, //Alagoas
        BA = 5, //Bahia
        CE = 6, //Ceará
        DF = 7, //Distrito Federal
        GO = 8, //Goiás
        MA = 9, //Maranhão
        MS = 11, //Mato Grosso do Sul
        MG = 12, //Minas Gerais        
        MT = 13, //Mato Grosso
        PA = 14, //Pará
        PB = 15, //Paraíba
        PE = 16, //Pernambuco
        PI = 17, //Piauí
        PR = 18, //Paraná
        RJ = 19, //Rio de Janeiro
        RN = 20, //Rio Grande do Norte
        RO = 21, //Rondônia
        RR = 22, //Roraima
        RS = 23, //Rio Grande do Sul
        SC = 24, //Santa Catarina
        SE = 25, //Sergipe
        SP = 26, //São Paulo                   
        TO = 27, //Tocantins
        ES = 31, //Espírito Santo 
        /// <summary>
        /// 999 marks an address outside Brazil.
        /// </summary>
        XX = 999, //Estados Exterior, para envio cadastro para o sistema multicte 
    }
