public enum Factor
{
    Base = 0,
    a = Base,
    Request = 1,
    b = Request,
    Retrieval = 2,
    c = Retrieval
}
