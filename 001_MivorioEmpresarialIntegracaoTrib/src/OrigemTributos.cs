/*
 * Tax origins, numbered 1 to 11: federal, state, municipal, union, GPS by payer, FGTS and payroll.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public enum OrigemTributos
    {
        Federais = 1,
        Estadual = 2,
        Municipal = 3,
        SindicalEmpresa = 4,
        SindicalFuncionario = 5,
        SindicalTerceiro = 6,
        GPSEmpresa = 7,
        GPSFuncionario = 8,
        GPSTerceiro = 9,
        FGTS = 10,
        FolhaPagamento = 11,
    }
}
