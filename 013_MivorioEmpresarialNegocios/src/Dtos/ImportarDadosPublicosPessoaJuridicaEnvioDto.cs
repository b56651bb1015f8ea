/*
 * Input for importing public company registry data: the import type, the IBGE state, and the raw
 * JSON payload kept as a string.
 */
using Mivorio.Empresarial.Negocios.Faturamento.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ImportarDadosPublicosPessoaJuridicaEnvioDto
    {
        public EReceitaGovImportacaoCnpj TipoImportacao { get; set; }
        public EEstadoIBGE Estado { get; set; }
        public string JsonDadosImportacao { get; set; }
    }
}
