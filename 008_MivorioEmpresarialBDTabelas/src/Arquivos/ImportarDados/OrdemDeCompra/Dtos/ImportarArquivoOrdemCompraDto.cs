/*
 * Carries the settings for one purchase-order file import: the file path, company, branch,
 * material defaults, the acting user and the form name.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos
{
    public class ImportarArquivoOrdemCompraDto
    {
        public string CaminhoArquivo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoNaturezaMaterial { get; set; }
        public int CodigoSubGrupo { get; set; }
        public int CodigoTipoItem { get; set; }
        public int CodigoGenero { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeFormulario { get; set; }
    }
}
