/*
 * Maps the TMP_IMPORTAR_LANCAMENTOS table to a linq2db entity carrying user, lancamento, import
 * and order codes plus a decimal quantity and a service flag. No column is marked as a key, so
 * every column is written on insert and update.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TMP_IMPORTAR_LANCAMENTOS")]
    public class ImportarLancamentoTemporario
    {
        [Column(Name="CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        
        [Column(Name="CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        
        [Column(Name="CD_IMPORTACAO")]
        public int CodigoImportacao { get; set; }
        
        [Column(Name="CD_ID_ORDEM")]
        public int CodigoIdOrdem { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }
    }
}
