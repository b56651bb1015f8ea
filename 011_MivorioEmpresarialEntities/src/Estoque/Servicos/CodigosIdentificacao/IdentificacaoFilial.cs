/*
 * Maps TBL_IDENTIFICACAO_FILIAL through LINQ to SQL, pairing an identification code with a branch
 * code and name; with no key declared, rows are query-only.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.Servicos.CodigosIdentificacao
{
    [Table(Name = "TBL_IDENTIFICACAO_FILIAL")]
    public class IdentificacaoFilial
    {
        [Column(Name = "CD_IDENTIFICACAO")]
        public int Identificacao { get; set; }

        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string Filial { get; set; }
    }
}
