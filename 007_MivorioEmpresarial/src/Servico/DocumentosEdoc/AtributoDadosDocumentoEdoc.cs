/*
 * Holds six string properties that DadosDocumentoEdoc carries as its Atributo; the dates and Valor
 * are strings, so nothing here parses or checks their format.
 */
namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class AtributoDadosDocumentoEdoc
    {
        #region Propriedades

        public string Colaborador { get; set; }
        public string DataCompetencia { get; set; }
        public string DataPublicacao { get; set; }
        public string DataVencimento { get; set; }
        public string TipoCalculo { get; set; }
        public string Valor { get; set; }

        #endregion Propriedades
    }
}
