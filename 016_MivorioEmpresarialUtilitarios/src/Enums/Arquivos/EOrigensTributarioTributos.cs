/*
 * Lists tax-charge origins with explicit values 1 to 11; no member has the value 0.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Arquivos
{
    public enum EOrigensTributarioTributos
    {
        Federais = 1,

        Estaduais = 2,

        Municipais = 3,

        SindicaisEmpresa = 4,

        SindicaisFuncionario = 5,

        SindicaisTerceiro = 6,

        GpsEmpresa = 7,

        GpsFuncionario = 8,

        GpsTerceiro = 9,

        Fgts = 10,

        FolhaPagamento = 11
    }
}
