/*
 * Plain data holder for one product row: supplier description, product code, barcode, description
 * and registration date.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class AcodeDicionarioProdutos
    {
        public string DescricaoFornecedor { get; set; }
        public int CodigoProduto { get; set; }
        public string CodigoBarrasProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public DateTime DataCadastroProduto { get; set; }
    }
}
