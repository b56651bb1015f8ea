/*
 * Finds a country in the injected database context by matching its sigla field.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System;
using System.Linq;


namespace Mivorio.Empresarial.Negocios.Cadastros
{
    public class PaisServico
    {
        private readonly BancoContextoBase _contexto;

        public PaisServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public Pais BuscarPaisPorSigla(string sigla)
        {
            // Contains matches a substring, so a partial sigla can match too; with no match,
            // FirstOrDefault returns null.
            return _contexto.Paises.FirstOrDefault(e => e.DescricaoSiglaA2.Contains(sigla));
        }
    }
}
