/*
 * Tax settings of one material for inventory integration: identification, NCM and unit, then
 * PIS/Cofins data for Dacon, SPED and EFD. Most of the codes and rates are nullable, so each one
 * may be unset.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class IntegracaoTributarioProdutoInventario
    {
        public int CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public string CodigoReferencia { get; set; }
        public string CodigoBarras { get; set; }
        public int? CodigoGrupoMivorio { get; set; }
        public string CodigoNCM { get; set; }
        public string DescricaoAbreviaturaUnidade { get; set; }
        public string TipoItem { get; set; }
        public bool GeraDacon { get; set; }
        /// <summary>
        /// The SPED PIS/Cofins table codes are strings, while the situation codes that follow are
        /// nullable ints.
        /// </summary>
        public string CodigoTabelaSpedCreditoPisCofins { get; set; }
        public string CodigoTabelaSpedDebitoPisCofins { get; set; }
        public int? CodigoSituacaoTributariaPisCofinsEntrada { get; set; }
        public int? CodigoSituacaoTributariaPisCofinsSaida { get; set; }
        public int? CodigoSituacaoTributariaPisEntrada { get; set; }
        public int? CodigoSituacaoTributariaPisSaida { get; set; }
        /// <summary>
        /// Dacon rates come in two PIS/Cofins pairs, the first with no suffix and the second with
        /// the Entrada suffix.
        /// </summary>
        public decimal? AliquotaPisDacon { get; set;}
        public decimal? AliquotaCofinsDacon { get; set;}
        public decimal? AliquotaPisDaconEntrada { get; set;}
        public decimal? AliquotaCofinsDaconEntrada { get; set;}
        public int? TipoApuracaoDacon { get; set;}
        public string CodigomaterialDacon { get; set; }
        public int? CodigoContaContabilSped { get; set; }
        public int? CodigoReceitaEFD { get; set; }
        public int? CodigoDespesaEFD { get; set; }
        /// <summary>
        /// Cofins CST codes appear in plain and Natureza forms, but for PIS only the Natureza forms
        /// appear here, next to the CodigoSituacaoTributariaPis pair above.
        /// </summary>
        public int? CodigoCstCofinsEntrada { get; set; }
        public int? CodigoCstCofinsSaida { get; set; }
        public int? CodigoCstCofinsEntradaNatureza { get; set; }
        public int? CodigoCstCofinsSaidaNatureza { get; set; }
        public int? CodigoCstPisEntradaNatureza { get; set; }
        public int? CodigoCstPisSaidaNatureza { get; set; }

        /// <summary>
        /// Natureza forms of the two table codes, kept as strings like the SPED ones.
        /// </summary>
        public string CodigoTabelaCreditoPisCofinsNatureza { get; set; }
        public string CodigoTabelaDebitoPisCofinsNatureza { get; set; }
    }
}
