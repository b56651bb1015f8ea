/*
 * Reflects over entity types to find their mapped members, column names, primary key and foreign
 * key for SQL generation. Public fields and properties are held as dynamic so that fields and
 * properties share one path. The key lookups and the filter builder all choose from that filtered
 * member list.
 */
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using Mivorio.Mapper.Excecoes;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace Mivorio.Mapper
{
    public partial class GeradorSQL
    {
        private List<dynamic> RetornarCamposClasse<T>()
        {
            List<dynamic> camposClasse = new List<dynamic>();
            camposClasse.AddRange(typeof(T).GetFields());
            camposClasse.AddRange(typeof(T).GetProperties());

            // Drops members whose Campo attribute has Ignorar set; members without Campo are kept,
            // because the missing attribute falls back to false.
            camposClasse = camposClasse.Where(x => !((x.GetCustomAttributes(typeof(Campo), true) as IEnumerable<Campo>).FirstOrDefault()?.Ignorar ?? false)).ToList();

            return camposClasse.Where(x => !VerificarCampoLista(x)).ToList();
        }

        private string RetornarNomeColuna(dynamic coluna)
        {
            // Uses the ColumnAttribute name when there is one, otherwise the member's own name.
            return Enumerable.FirstOrDefault(coluna.GetCustomAttributes(typeof(ColumnAttribute), true))?.Name ?? coluna.Name;
        }

        private dynamic RetornarColunaChave(dynamic entidade)
        {
            List<dynamic> camposClasse = RetornarCamposClasse(entidade);

            // Returns null when no member passes the primary key check.
            return camposClasse.FirstOrDefault(x => VerificarColunaChavePrimaria(x));
        }

        private dynamic RetornarColunaChave<T>()
        {
            List<dynamic> camposClasse = RetornarCamposClasse<T>();

            return camposClasse.FirstOrDefault(x => VerificarColunaChavePrimaria(x));
        }

        public bool VerificarExistenciaChaveEstrangeira<Detalhamento>()
        {
            return typeof(Detalhamento).GetProperties().Any(x => x.GetCustomAttributes(typeof(ChaveEstrangeira), true).Any());
        }

        private ChaveEstrangeira RetornarColunaChaveEstrangeira<Cabecalho, Detalhamento>()
        {
            string nomeTabelaExtrangeira = RetornarNomeTabela<Cabecalho>();
            
            // Checked first, so a detail type with no ChaveEstrangeira at all raises this
            // exception.
            if(!VerificarExistenciaChaveEstrangeira<Detalhamento>())
                throw new EntidadeSemChaveEstrangeiraExcecao("Impossível gerar sql desejado, com entidade de detalhamento sem chave estrangeira");

            // Takes the first property whose ChaveEstrangeira names the header's table and returns
            // that attribute.
            return (ChaveEstrangeira)typeof(Detalhamento).GetProperties().FirstOrDefault(x => x.GetCustomAttributes(typeof(System.Attribute), true).ToList().Exists(y => y is ChaveEstrangeira && (y as ChaveEstrangeira).NomeTabela == nomeTabelaExtrangeira)).GetCustomAttributes(typeof(ChaveEstrangeira), true).FirstOrDefault();
        }

        private string RetornarFiltro(dynamic entidade, int? codigoChavePrimaria = null)
        {
            List<dynamic> camposClasse = RetornarCamposClasse(entidade);

            dynamic coluna = camposClasse.FirstOrDefault(x => VerificarColunaChavePrimaria(x));
            string formatador = "{0} = {1}";
            dynamic nomeColuna = RetornarNomeColuna(coluna);

            // An explicit key overrides the entity's own value and skips TratarValor: with key 5
            // and column Id, the result is "Id = 5".
            dynamic valorChave = codigoChavePrimaria == null ? TratarValor(coluna.GetValue(entidade)) : codigoChavePrimaria.Value;

            return string.Format(formatador, nomeColuna, valorChave);
        }
    }
}
