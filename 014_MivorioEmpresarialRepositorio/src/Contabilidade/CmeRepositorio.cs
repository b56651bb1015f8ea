/*
 * Repository for Cme rows: it looks one up by code, or searches from free-form field, method and
 * text inputs, adding at most one filter.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class CmeRepositorio : AbstractRepositorio<Cme>, ICmeRepositorio
    {
        public CmeRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public Cme ObterCme(int codigoCme)
        {
            return Tabela.FirstOrDefault(x => x.CodigoCme == codigoCme);
        }

        public List<Cme> ObterCmes(string campo, string metodo, string texto)
        {
            var cmes = Tabela.AsQueryable();

            // Blank or null text skips filtering and returns every row.
            if (!string.IsNullOrWhiteSpace(texto))
            {
                string filtro = texto.Trim().ToUpper();
                // A null field or method becomes empty and matches no branch. Names are matched by
                // uppercase substring, so "Código da CME" still picks the code filter.
                string _campo = (campo ?? "").ToUpper();
                string _metodo = (metodo ?? "").ToUpper();

                if (_campo.Contains("CODIGO") || _campo.Contains("CÓDIGO"))
                {
                    int codigoBuscar;
                    // Text that is not an integer adds no filter, so every row comes back. For
                    // example, " 12 " trims to "12" and matches CodigoCme 12.
                    if (int.TryParse(filtro, out codigoBuscar))
                    {
                        cmes = cmes.Where(x => x.CodigoCme == codigoBuscar);
                    }
                }
                else if (_campo.Contains("DESCRIÇÃO") || _campo.Contains("DESCRICAO"))
                {
                    // Only the exact method "INICIANDO EM" does a prefix match; any other method
                    // does a substring match.
                    if (_metodo == "INICIANDO EM")
                    {
                        cmes = cmes.Where(x => x.DescricaoCme.ToUpper().StartsWith(filtro));
                    }
                    else
                    {
                        cmes = cmes.Where(x => x.DescricaoCme.ToUpper().Contains(filtro));
                    }
                }
            }

            return cmes.ToList();
        }
    }
}
