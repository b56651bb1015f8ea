/*
 * A settable property bag with no behavior, holding the identifiers gathered for one integration
 * record.
 */
namespace Mivorio.Empresarial.IntegracaoTributario.Entidades
{
    public class DadosIntegracaoQ100
    {
        public int CodigoEmpresa { get; set; }
        public string ChaveLancamentoContabil { get; set; }
        public int CodigoContaBancaria { get; set; }
        public int CodigoImovel { get; set; }
        public int CodigoBacen { get; set; }
        public int TipoDocumento { get; set; }
        /// <summary>
        /// CodigoPessoa is a string here, while Duplicata.CodigoPessoa is an int.
        /// </summary>
        public string CodigoPessoa { get; set; }
        public int TipoLancamento { get; set; }
        public string CpfCnpjCliente { get; set; }
    }
}
