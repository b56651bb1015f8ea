/*
 * Plain data holder with no LinqToDB mapping, so it is not bound to any table. It describes one
 * personal data item of an entity: its type, the table and column it comes from, whether it is
 * mandatory or selected, and the third-party entities linked to it.
 */
using Mivorio.Empresarial.BD.Tabelas.LGPD.Enum;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.NetworkInformation;

namespace Mivorio.Empresarial.BD.Tabelas.LGPD
{
    public class DadosGridEntidade
    {
        public int CodigoEntidade { get; set; }
        public string Dado { get; set; }
        public string Tipo { get; set; }
        public string Detalhe { get; set; }
        public string Terceiros { get; set; }
        
        public bool Obrigatorio { get; set; }
        public List<Entidade> EntidadeTerceiros { get; set; }
        public bool Selecionado { get; set; }
        public string CampoTabela { get; set; }
        public string Tabela { get; set; }
        public TipoDadoLgpd TipoDado { get; set; }
    }
}
