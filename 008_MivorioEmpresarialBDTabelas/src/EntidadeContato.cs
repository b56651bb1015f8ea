/*
 * Maps TBL_ENTIDADES_CONTATOS rows to a LINQ to DB class derived from TabelaBase and keyed by
 * CD_CONTATO. Each contact row is linked to its entity through CD_ENTIDADE.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(("TBL_ENTIDADES_CONTATOS"))]
    public class EntidadeContato : TabelaBase
    {
        [Column(Name = "CD_CONTATO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "DS_CONTATO")]
        public string Descricao { get; set; }
        /// <summary>
        /// DDD and phone number are strings, so leading zeros and formatting survive as typed.
        /// </summary>
        [Column(Name = "NR_DDD")]
        public string NumeroDDD { get; set; }
        [Column(Name = "NR_TELEFONE")]
        public string Telefone { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }
        [Column(Name = "DS_EMAIL")]
        public string Email { get; set; }
    }
}
